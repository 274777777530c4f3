using System;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Client.Interfaces.Visualization;

namespace RENSAREN.Client.Mission.Timer
{
    /// <summary>
    /// Ends the local player's turn when the turn timer runs out. While an agent of another player
    /// is active the timeout is left to that player, so only one client ends the turn.
    /// </summary>
    public class TurnTimeoutHandler : ITurnTimeoutHandler
    {
        private readonly ITurnTimer mTurnTimer;
        private readonly ISelection mSelection;
        private bool mAgentControlledByPlayer;

        public TurnTimeoutHandler(ITurnTimer turnTimer, ISelection selection)
        {
            mTurnTimer = turnTimer;
            mSelection = selection;
            mTurnTimer.OnTurnTimerTick += OnTurnTimerTick;
        }

        public ITurnTimer TurnTimer
        {
            get { return mTurnTimer; }
        }

        public bool AgentControlledByPlayer
        {
            set { mAgentControlledByPlayer = value; }
        }

        private void OnTurnTimerTick(object sender, TurnTimerEventArgs args)
        {
            // The timer clamps at zero and raises no further tick there, so the turn is ended
            // once; the forced flag marks it as ended by the game, not by the player.
            if (args.TimedOut && mAgentControlledByPlayer)
                mSelection.EndTurn(true);
        }

        public void Dispose()
        {
            mTurnTimer.OnTurnTimerTick -= OnTurnTimerTick;
        }
    }
}
