using System;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// Event data naming the core that was added to the mission.
    /// </summary>
    public class CoreSpawnedEventArgs : EventArgs
    {
        public IVisualCore Core { get; private set; }

        public CoreSpawnedEventArgs(IVisualCore core)
        {
            Core = core;
        }
    }
}
