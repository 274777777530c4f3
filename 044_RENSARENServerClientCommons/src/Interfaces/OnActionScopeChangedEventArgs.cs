using System;

namespace RENSAREN.ServerClientCommons.Interfaces
{
    /// <summary>
    /// Raised when an agent's remaining standard and movement actions change.
    /// </summary>
    public class OnActionScopeChangedEventArgs : EventArgs
    {
        public OnActionScopeChangedEventArgs(int remainingStandardActions, int remainingMovementActions)
        {
            RemainingStandardActions = remainingStandardActions;
            RemainingMovementActions = remainingMovementActions;
        }

        public int RemainingStandardActions { get; private set; }

        public int RemainingMovementActions { get; private set; }
    }
}
