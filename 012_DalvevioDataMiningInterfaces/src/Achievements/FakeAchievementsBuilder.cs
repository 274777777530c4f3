using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    /// <summary>
    /// Builder to help setting up a list of fake achievements in a test case.
    /// </summary>
    public sealed class FakeAchievementsBuilder : IFakeAchievementTimeline
    {
        /// <summary>
        /// Registers an account achievement that can be updated.
        /// </summary>
        /// <param name="achievementType">The achievement type to register.</param>
        /// <param name="targetValue">The target value of the achievement once achieved.</param>
        /// <param name="alias">The alias of the achievement, which can be used for querying on aliases instead of having to refer to ids.</param>
        public FakeAchievementsBuilder RegisterAccountAchievement(long achievementType, long targetValue, string alias)
        {
            // Dictionary.Add throws ArgumentException when the same achievementType is registered
            // twice. The registered entry always starts at actual value 0 and is only used as a
            // template for later progress entries.
            mAccountAchievements.Add(achievementType, new Achievement(achievementType, alias, 0, targetValue));
            return this;
        }

        /// <summary>
        /// Registers a character achievement that can be updated.
        /// </summary>
        /// <param name="achievementType">The achievement type to register.</param>
        /// <param name="targetValue">The target value of the achievement once achieved.</param>
        /// <param name="alias">The alias of the achievement, which can be used for querying on aliases instead of having to refer to ids.</param>
        public FakeAchievementsBuilder RegisterCharacterAchievement(long achievementType, long targetValue, string alias)
        {
            // Character registrations live in a separate dictionary, so the same achievementType
            // may be registered both as an account and as a character achievement.
            mCharacterAchievements.Add(achievementType, new Achievement(achievementType, alias, 0, targetValue));
            return this;
        }

        /// <summary>
        /// Set the current achievement building time to given time
        /// </summary>
        public FakeAchievementsBuilder SetTime(TimeSpan time)
        {
            // Only entries added after this call get the new time. Times need not increase, since
            // the filters sort by time themselves.
            mCurrentTime = time;
            return this;
        }

        /// <summary>
        /// Only the type and target are copied from the registered template. ActualValue and Alias
        /// are set by the caller, so each recorded entry is a separate object from the template.
        /// </summary>
        private static void CopyFrom(Achievement destination, Achievement source)
        {
            destination.AchievementType = source.AchievementType;
            destination.TargetValue = source.TargetValue;
        }

        private readonly Dictionary<long, Achievement> mAccountAchievements = new Dictionary<long, Achievement>();
        private readonly Dictionary<long, Achievement> mCharacterAchievements = new Dictionary<long, Achievement>();
        private readonly List<FakeAchievement> mFakeData = new List<FakeAchievement>();
        private TimeSpan mCurrentTime;

        /// <summary>
        /// Set the progress for a defined achievement for an account.
        /// </summary>
        /// <param name="accountId">Set the achievement for a specific account.</param>
        /// <param name="achievementType">Achievement Id.</param>
        /// <param name="progress">Value or progress for the achievement.</param>
        public FakeAchievementsBuilder SetProgressForAccount(string accountId, long achievementType, long progress)
        {
            // Progress for an unregistered type fails here, before anything is recorded.
            Throw.CheckArgument(mAccountAchievements.ContainsKey(achievementType), string.Format(CultureInfo.InvariantCulture, "You haven't registered achievementType '{0}', please call RegisterAccountAchievement() on builder first!", achievementType));
            // One entry per type, account and time is allowed. The same account may get the same
            // type again once SetTime moves to another time, which builds up a timeline.
            Throw.CheckArgument(!mFakeData.Any(fa => fa.Time == mCurrentTime && fa.Achievement.AchievementType == achievementType && fa.AccountId == accountId), string.Format(CultureInfo.InvariantCulture, "AchievementType '{0}' for AccountId '{1}' has already existed at time '{2}. Please call SetTime() before adding the same achievement.", achievementType, accountId, mCurrentTime));
            // Each call creates a new Achievement, so later flag changes on one entry never touch
            // another time's entry or the template.
            var achievement = new Achievement {ActualValue = progress, Alias = mAccountAchievements[achievementType].Alias};
            var fakeAchievement = new FakeAchievement(mCurrentTime, achievement) {AccountId = accountId};
            // The copy has to happen before adding to the list, so the stored entry carries
            // AchievementType for the duplicate check on the next call.
            CopyFrom(achievement, mAccountAchievements[achievementType]);
            mFakeData.Add(fakeAchievement);
            return this;
        }

        /// <summary>
        /// Set the progress for a defined achievement for a character.
        /// </summary>
        /// <param name="characterId">Set the achievement for a specific character.</param>
        /// <param name="achievementType">Achievement Id.</param>
        /// <param name="progress">Value or progress for the achievement.</param>
        public FakeAchievementsBuilder SetProgressForCharacter(string characterId, long achievementType, long progress)
        {
            Throw.CheckArgument(mCharacterAchievements.ContainsKey(achievementType), string.Format(CultureInfo.InvariantCulture, "You haven't registered achievementType '{0}', please call RegisterCharacterAchievement() on builder first!", achievementType));
            // Character entries are only checked against CharacterId, and account entries leave
            // CharacterId null. So a character-side duplicate check ignores account entries with a
            // non-null id.
            Throw.CheckArgument(!mFakeData.Any(fa => fa.Time == mCurrentTime && fa.Achievement.AchievementType == achievementType && fa.CharacterId == characterId), string.Format(CultureInfo.InvariantCulture, "AchievementType '{0}' for CharacterId '{1}' has already existed at time '{2}. Please call SetTime() before adding the same achievement.", achievementType, characterId, mCurrentTime));
            var achievement = new Achievement {ActualValue = progress, Alias = mCharacterAchievements[achievementType].Alias};
            var fakeAchievement = new FakeAchievement(mCurrentTime, achievement) {CharacterId = characterId};
            CopyFrom(achievement, mCharacterAchievements[achievementType]);
            mFakeData.Add(fakeAchievement);
            return this;
        }


        #region IFakeAchievementTimeline Implementation

        IEnumerable<FakeAchievement> IFakeAchievementTimeline.GetCharacters(string id)
        {
            // Lazy query over the live list, so entries added after a filter is created are still
            // seen on the next enumeration.
            return mFakeData.Where(fa => fa.CharacterId == id);
        }

        IEnumerable<FakeAchievement> IFakeAchievementTimeline.GetAccounts(string id)
        {
            return mFakeData.Where(fa => fa.AccountId == id);
        }

        IEnumerable<FakeAchievement> IFakeAchievementTimeline.GetAll(string id)
        {
            // The id is ignored: every account and character entry is returned.
            return mFakeData;
        }

        #endregion

        /// <summary>
        /// This hands out the live list, not a copy, unlike FakeScoresBuilder.ToList.
        /// </summary>
        internal IEnumerable<FakeAchievement> ToList()
        {
            return mFakeData;
        }
    }
}
