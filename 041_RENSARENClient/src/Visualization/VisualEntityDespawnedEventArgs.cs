using System;

namespace RENSAREN.Client.Visualization
{
    /// <summary>
    /// Event data naming the visual entity that was despawned.
    /// </summary>
    public class VisualEntityDespawnedEventArgs : EventArgs
    {
        private readonly IVisualEntity mAgent;
        public IVisualEntity Agent => mAgent;
        public VisualEntityDespawnedEventArgs(IVisualEntity agent)
        {
            mAgent = agent;
        }
    }
}
