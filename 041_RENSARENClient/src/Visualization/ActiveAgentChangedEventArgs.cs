/*
 * Carries the visual entity that became the active agent and whether the player controls it; both
 * values are set once in the constructor and are read-only afterwards.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;

namespace RENSAREN.Client.Visualization
{
    public class ActiveAgentChangedEventArgs : EventArgs
    {
        public IVisualEntity VisualEntity { get; private set; }

        public bool IsControlledByPlayer { get; private set; }

        public ActiveAgentChangedEventArgs(IVisualEntity visualEntity, bool isControlledByPlayer)
        {
            VisualEntity = visualEntity;
            IsControlledByPlayer = isControlledByPlayer;
        }
    }
}
