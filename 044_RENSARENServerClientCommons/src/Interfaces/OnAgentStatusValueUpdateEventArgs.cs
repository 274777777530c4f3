using System;

namespace RENSAREN.ServerClientCommons.Interfaces
{
    /// <summary>
    /// Raised when a status value of an agent is updated.
    /// </summary>
    public class OnAgentStatusValueUpdateEventArgs : EventArgs
    {
    }
}
