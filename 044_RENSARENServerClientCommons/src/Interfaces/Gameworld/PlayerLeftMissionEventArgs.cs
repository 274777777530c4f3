/*
 * Event arguments naming the player, by unsigned id, who left a mission.
 */
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class PlayerLeftMissionEventArgs : EventArgs
    {
        
        #region Properties

        public ulong PlayerID { get; private set; }

        #endregion

        #region Methods

        public PlayerLeftMissionEventArgs(ulong playerID)
        {
            // The id is fixed after construction because its setter is private.
            PlayerID = playerID;
        }

        #endregion
    }
}
