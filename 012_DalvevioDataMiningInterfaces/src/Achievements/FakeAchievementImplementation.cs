/*
 * Data holders for achievement subscriptions and fake achievements. PredicateCallbackItem pairs
 * the filter and callback that AchievementEntityContext stores for each subscription.
 * FakeAchievement pairs an Achievement with a TimeSpan and an optional account or character id.
 */
using System;
using System.Collections.Concurrent;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Timers;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    [DataOnlyObject]
    internal sealed class PredicateCallbackItem
    {
        /// <summary>
        /// Decides whether Callback is invoked for a given achievement.
        /// </summary>
        public Func<Achievement, bool> Predicate { get; set; }

        public Action<Achievement> Callback { get; set; }
    }

    
    [DataOnlyObject]
    internal sealed class FakeAchievement
    {
        public TimeSpan Time { get; private set; }

        public Achievement Achievement { get; private set;}

        public string CharacterId { get; internal set;}

        public string AccountId { get; internal set;}

        public FakeAchievement(TimeSpan time, Achievement achievement)
        {
            Time = time;
            Achievement = achievement;
        }
    }
}
