using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;
using System;

namespace RENSAREN.ServerClientCommons.Metagameplay.Progression
{
    /// <summary>
    /// Placeholder achievement reward processor which does not process any rewards.
    /// If in need of a actual working version of the IAchievementProcessor, implement the interface to process the rewards
    /// in the desired way in a desired unit.
    /// </summary>
    public class FakeAchievementRewardProcessor : IAchievementRewardProcessor
    {
        /// <summary>
        /// Stores subscribers only; this processor never raises the event.
        /// </summary>
        private Action<DateTime> mOnLastAchievementTimeUpdatedDelegate;

        public event Action<DateTime> OnLastAchievementTimeUpdated
        {
            add { mOnLastAchievementTimeUpdatedDelegate += value; }
            remove { mOnLastAchievementTimeUpdatedDelegate -= value; }
        }

        /// <summary>
        /// Intentionally ignores every achievement, so no reward is ever granted through this
        /// processor.
        /// </summary>
        public void ProcessAchievement(IAchievement achievement)
        {
        }
    }
}
