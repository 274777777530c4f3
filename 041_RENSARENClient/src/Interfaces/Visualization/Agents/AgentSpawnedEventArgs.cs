using System;

namespace RENSAREN.Client.Interfaces.Visualization.Agents
{
    /// <summary>
    /// Event data naming the character that was added to the mission.
    /// </summary>
    public class AgentSpawnedEventArgs : EventArgs
    {
        public IVisualAgent Agent { get; private set; }

        public AgentSpawnedEventArgs(IVisualAgent agent)
        {
            Agent = agent;
        }
    }
}
