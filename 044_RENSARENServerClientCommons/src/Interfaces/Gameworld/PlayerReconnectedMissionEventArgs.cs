/*
 * Event arguments naming the player, by unsigned id, who reconnected to a mission.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class PlayerReconnectedMissionEventArgs : EventArgs
    {
        #region Properties

        public ulong PlayerId { get; private set; }

        #endregion

        #region Constructors

        public PlayerReconnectedMissionEventArgs(ulong playerId)
        {
            // The id is fixed after construction because its setter is private.
            PlayerId = playerId;
        }

        #endregion
    }
}
