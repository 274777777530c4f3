using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Event for Action relating to that a player submitted his FinishTime
    /// </summary>
    public class PlayerSentTurnTimeEventArgs : EventArgs
    {
        #region fields

        private readonly ulong mPlayerId;
        private readonly float mTimeLeft;

        #endregion

        /// <summary>
        /// Constructor only sets member variables
        /// </summary>
        /// <param name="playerId">Id of sending player</param>
        /// <param name="timeLeft">time player has left with the submitted actions</param>
        public PlayerSentTurnTimeEventArgs(ulong playerId, float timeLeft)
        {
            // Both values are readonly, so the args cannot change while handlers run.
            mPlayerId = playerId;
            mTimeLeft = timeLeft;
        }

        /// <summary>
        /// player that send the event
        /// </summary>
        public ulong PlayerId
        {
            get { return mPlayerId; }
        }

        /// <summary>
        /// The time left after turn submission
        /// </summary>
        public float TimeLeft
        {
            // The value is the remaining turn time as sent by the player; no range is enforced
            // here.
            get { return mTimeLeft; }
        }
    }
}
