/*
 * Replies to a league join request with the player's league points as an int and the current
 * season as a ulong id.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class RequestToJoinLeagueResponse
    {
        /// <summary>
        /// Signed int, so a negative value can be stored; nothing here bounds it.
        /// </summary>
        private int mLeaguePoints;
        private ulong mCurrentSeasonId;

        public int LeaguePoints
        {
            get
            {
                return mLeaguePoints;
            }

            set
            {
                mLeaguePoints = value;
            }
        }

        public ulong CurrentSeasonId
        {
            get
            {
                return mCurrentSeasonId;
            }

            set
            {
                mCurrentSeasonId = value;
            }
        }
    }
}
