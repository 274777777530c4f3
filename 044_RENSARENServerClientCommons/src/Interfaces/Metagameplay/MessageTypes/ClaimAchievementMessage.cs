/*
 * Asks to claim one achievement named by a long id; the setter accepts any value, zero or negative
 * included.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class ClaimAchievementMessage
    {
        private long mAchievementServiceID;

        public long AchievementServiceID
        {
            get
            {
                return mAchievementServiceID;
            }
            set
            {
                mAchievementServiceID = value;
            }
        }
    }
}
