using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MessageTypes
{
    /// <summary>
    /// The daily quest slot's state after a claim: when it was claimed and how many quests of the
    /// slot are completed now. LastClaimDate stays null when no daily quest was claimed.
    /// </summary>
    public class DailyQuestResponse
    {
        private bool mSuccess;
        private DateTime? mLastClaimDate;
        private int mCompletedAchievementsCount;

        public bool Success
        {
            get
            {
                return mSuccess;
            }
            set
            {
                mSuccess = value;
            }
        }

        public DateTime? LastClaimDate
        {
            get
            {
                return mLastClaimDate;
            }
            set
            {
                mLastClaimDate = value;
            }
        }

        public int CompletedAchievementsCount
        {
            get
            {
                return mCompletedAchievementsCount;
            }
            set
            {
                mCompletedAchievementsCount = value;
            }
        }
    }
}
