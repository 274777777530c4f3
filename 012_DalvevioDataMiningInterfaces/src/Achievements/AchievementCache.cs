/*
 * Keeps the newest known Achievement for each AchievementType and reports every change through
 * callbacks. Update walks a batch one achievement at a time. Each one first advances
 * LatestModificationTime to the highest ModificationTime seen. It is then either added, which
 * fires the new callback, or it replaces the cached entry only when strictly newer, which fires
 * the updated callback. LatestModificationTime is public and settable, so a caller can seed it and
 * later read it as the "modified since" point for the next query.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class AchievementCache
    {
        /// <summary>
        /// Keyed by AchievementType, so the cache holds at most one entry per type.
        /// </summary>
        private readonly IDictionary<AotValueTypeWrapper<long>, Achievement> mCachedAchievements =
            new Dictionary<AotValueTypeWrapper<long>, Achievement>();

        private readonly Action<Achievement> mOnNewAchievement;
        private readonly Action<Achievement> mOnUpdatedAchievement;

        public DateTime LatestModificationTime { get; set; }

        public AchievementCache(Action<Achievement> onNewAchievement, Action<Achievement> onUpdatedAchievement)
        {
            mOnNewAchievement = onNewAchievement;
            mOnUpdatedAchievement = onUpdatedAchievement;
        }

        /// <summary>
        /// Uses the same callback for both new and updated achievements.
        /// </summary>
        public AchievementCache(Action<Achievement> onNewOrUpdatedAchievement)
            : this(onNewOrUpdatedAchievement, onNewOrUpdatedAchievement) {}

        public void Update(IEnumerable<Achievement> achievements)
        {
            achievements.Apply(Update);
        }

        public void Update(Achievement achievement)
        {
            UpdateModificationTime(achievement);
            UpdateCacheAndDispatchCallbacks(achievement);
        }

        private void UpdateModificationTime(Achievement achievement)
        {
            // Keeps the maximum. With LatestModificationTime at 10:00, an item stamped 09:00
            // leaves it at 10:00, while one stamped 10:05 moves it to 10:05. This runs even when
            // the item is then ignored as stale.
            LatestModificationTime = achievement.ModificationTime > LatestModificationTime
                                         ? achievement.ModificationTime
                                         : LatestModificationTime;
        }

        private void UpdateCacheAndDispatchCallbacks(Achievement achievement)
        {
            if (!mCachedAchievements.ContainsKey(achievement.AchievementType))
            {
                AddAchievementToCache(achievement);
            }
            else
            {
                Achievement cachedAchievement = mCachedAchievements[achievement.AchievementType];
                // Only strictly newer entries are taken. An achievement with the same or an older
                // ModificationTime than the cached one is dropped with no callback, so replaying
                // an identical batch fires nothing.
                if (cachedAchievement.ModificationTime < achievement.ModificationTime)
                {
                    UpdateAchievementInCache(achievement);
                }
            }
        }

        private void AddAchievementToCache(Achievement achievement)
        {
            mCachedAchievements.Add(achievement.AchievementType, achievement);
            mOnNewAchievement.Invoke(achievement);
        }

        private void UpdateAchievementInCache(Achievement achievement)
        {
            mCachedAchievements[achievement.AchievementType] = achievement;
            mOnUpdatedAchievement.Invoke(achievement);
        }
    }
}
