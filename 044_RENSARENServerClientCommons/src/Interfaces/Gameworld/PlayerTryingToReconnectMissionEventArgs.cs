/*
 * Event arguments naming the player, by unsigned id, who is attempting to reconnect to a mission.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class PlayerTryingToReconnectMissionEventArgs : EventArgs
    {
        #region Properties

        public ulong PlayerId { get; private set; }

        #endregion

        #region Constructors

        public PlayerTryingToReconnectMissionEventArgs(ulong playerId)
        {
            // Its private setter makes the id fixed once constructed.
            PlayerId = playerId;
        }

        #endregion
    }
}
