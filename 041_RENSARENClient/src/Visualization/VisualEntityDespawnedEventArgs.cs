/*
 * Event data that carries the visual entity given at construction and exposes it read-only through
 * Agent.
 */
using System;

namespace RENSAREN.Client.Visualization
{
    public class VisualEntityDespawnedEventArgs : EventArgs
    {
        private readonly Interfaces.Visualization.Agents.IVisualEntity mAgent;
        public Interfaces.Visualization.Agents.IVisualEntity Agent => mAgent;
        public VisualEntityDespawnedEventArgs(Interfaces.Visualization.Agents.IVisualEntity agent)
        {
            mAgent = agent;
        }
    }
}
