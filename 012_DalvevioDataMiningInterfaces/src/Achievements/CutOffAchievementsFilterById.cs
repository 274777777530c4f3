/*
 * Maps an id to a CutOffAchievementsFilter; the factory given to the CachingDictionary base builds
 * one from timeline(id), the FakeAchievement sequence for that id.
 */
namespace Dalvevio.DataMining.Interfaces.Achievements
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Collections;

    internal sealed class CutOffAchievementsFilterById : CachingDictionary<string, ICutOffAchievementsFilter>, ICutOffAchievementsFilterById
    {
        public CutOffAchievementsFilterById(Func<string, IEnumerable<FakeAchievement>> timeline)
            : base(id => new CutOffAchievementsFilter(timeline(id)))
        {
        }
    }
}
