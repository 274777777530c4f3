/*
 * Returns the latest state per achievement type among entries after the previous call's time and
 * at or before the given time, then moves the cut-off to that time. Calls at 2s and then 5s cover
 * (0, 2] and then (2, 5]. CutOff starts at zero, so entries at exactly zero are never returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class CutOffAchievementsFilter : ICutOffAchievementsFilter
    {

        public CutOffAchievementsFilter(IEnumerable<FakeAchievement> timeline)
        {
            Timeline = timeline;
        }

        public IEnumerable<FakeAchievement> Timeline { get; private set; }
        public TimeSpan CutOff { get; private set; }

        public IPromise<IEnumerable<Achievement>> Get(TimeSpan time)
        {
            var achievements =
                Timeline.Where(fakeAchievement => fakeAchievement.Time > CutOff && fakeAchievement.Time <= time).OrderByDescendingAotCompatible(fakeAchievement => (float)fakeAchievement.Time.TotalMilliseconds)
                    .GroupBy(fakeAchievement => fakeAchievement.Achievement.AchievementType)
                    .Select(achievementGroup => achievementGroup.First().Achievement)
                    .ToList();
            CutOff = time;

            return new Promise<IEnumerable<Achievement>>().Set(achievements);
        }
    }
}
