/*
 * Serves achievement queries from an in-memory fake timeline and reads the current model time on
 * every call to decide which entries have happened yet. The three current-state filters are taken
 * from the factory once, at construction. The modifiedSince arguments are ignored. Of the list
 * lookups and flag setters, only the id-based SetFlag works; the alias- and id-list lookups and
 * the alias SetFlag throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.DataMining.Interfaces.Utilities;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class FakeAchievementReceiver: IAchievementReceiver
    {
        public FakeAchievementReceiver(IAchievementFiltersFactory factory, IModelTime modelTime)
        {
            mModelTime = modelTime;
            mAccountAchievements = factory.GetAccountAchievementsFilter();
            mCharacterAchievements = factory.GetCharacterAchievementsFilter();
            // Despite its name, this is a current-state filter over all entries, not a cut-off
            // filter.
            mAllCutOff = factory.GetAllAchievementsFilter();
        }

        public IPromise<IEnumerable<Achievement>> GetAccountAchievements(string account, DateTime modifiedSince)
        {
            return mAccountAchievements.GetCurrentAchievements(account, mModelTime.Time);
        }

        public IPromise<IEnumerable<Achievement>> GetCharacterAchievements(string character, DateTime modifiedSince)
        {
            return mCharacterAchievements.GetCurrentAchievements(character, mModelTime.Time);
        }

        public IPromise<IEnumerable<Achievement>> GetAllAchievements(DateTime modifiedSince)
        {
            // The all-entries filter groups only by achievement type, so entries for different
            // accounts or characters that share a type collapse into the single latest one.
            return mAllCutOff.GetCurrentAchievements("", mModelTime.Time);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag)
        {
            // The lookup goes through the all-entries filter, so entityId does not narrow the
            // search when the timeline ignores the id. Every completed achievement of the given
            // type gets the flag.
            return mAllCutOff.GetCurrentAchievements(entityId, mModelTime.Time).ForwardToNothing(v => Process(v.Where(x => x.AchievementType == achievementType && x.IsComplete), flag));
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string accountId, long[] achievementIds)
        {
            throw new NotSupportedException();
        }

        public IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string accountId, string[] achievementAliases)
        {
            throw new NotSupportedException();
        }

        public IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag)
        {
            throw new NotSupportedException();
        }

        private readonly IModelTime mModelTime;
        private readonly ICurrentAchievementsFilter mAccountAchievements;
        private readonly ICurrentAchievementsFilter mCharacterAchievements;
        private readonly ICurrentAchievementsFilter mAllCutOff;

        /// <summary>
        /// The achievements are the timeline's own objects, so appended flags stay visible to later
        /// queries. Flagging the same achievement twice adds the flag twice.
        /// </summary>
        private static void Process(IEnumerable<Achievement> achievements, string flag)
        {
            foreach (var achievement in achievements)
            {
                var flags = new List<string>();
                if (achievement.Flags != null)
                {
                    flags.AddRange(achievement.Flags);
                }
                flags.Add(flag);
                // Flags is replaced with a new read-only collection rather than changed in place.
                // Existing flags are copied first, and a null Flags starts the list empty.
                achievement.Flags = new ReadOnlyCollection<string>(flags);
            }
        }
    }
}
