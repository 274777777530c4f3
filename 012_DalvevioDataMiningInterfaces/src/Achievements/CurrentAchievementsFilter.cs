/*
 * Reports the latest state of each achievement type for one id as of a given time, using a
 * timeline lookup supplied at construction. The result is wrapped in a promise that is set
 * immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class CurrentAchievementsFilter : ICurrentAchievementsFilter
    {
        internal Func<string, IEnumerable<FakeAchievement>> Timeline { get; private set; }

        public CurrentAchievementsFilter(Func<string, IEnumerable<FakeAchievement>> timeline)
        {
            Timeline = timeline;
        }

        public IPromise<IEnumerable<Achievement>> GetCurrentAchievements(string id, TimeSpan time)
        {
            // Entries at or before time are sorted newest first and grouped by type, and GroupBy
            // keeps source order within each group, so First() is the latest entry per type. For
            // example, type 5 at 1s and 3s queried at 2s gives the 1s entry. The query is not
            // materialized, so it runs again each time the result is enumerated.
            var achievements = Timeline(id).Where(fakeAchievement => fakeAchievement.Time <= time).OrderByDescendingAotCompatible(fakeAchievement => (float)fakeAchievement.Time.TotalMilliseconds)
                           .GroupBy(fakeAchievement => fakeAchievement.Achievement.AchievementType)
                           .Select(achievementGroup => achievementGroup.First().Achievement);

            return new Promise<IEnumerable<Achievement>>().Set(achievements);
        }
    }
}
