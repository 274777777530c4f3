using System;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// Event data naming the visual entity that was removed from the mission.
    /// </summary>
    public class VisualEntityDespawnedEventArgs : EventArgs
    {
        public IVisualEntity Entity { get; private set; }

        public VisualEntityDespawnedEventArgs(IVisualEntity entity)
        {
            Entity = entity;
        }
    }
}
