/*
 * Names one rate-dialogue achievement by int id so it can be marked as triggered; a separate
 * message without fields later marks all triggered ones as seen.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    public class MarkRateDialogueAchievementAsTriggeredMessage
    {
        private int mAchievementId;

        public int AchievementId
        {
            get
            {
                return mAchievementId;
            }
            set
            {
                mAchievementId = value;
            }
        }
    }
}
