/*
 * A disposable owner of a turn timer, told through a write-only flag whether an agent is
 * player-controlled.
 */
using System;

namespace RENSAREN.Client.Interfaces.Mission.Timer
{
    public interface ITurnTimeoutHandler : IDisposable
    {
        ITurnTimer TurnTimer { get; }
        bool AgentControlledByPlayer { set; }
    }
}
