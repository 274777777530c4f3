/*
 * Polls the achievements of one entity and fans changes out to subscribers. Subscribers register a
 * predicate and callback pair. When at least one exists, Refresh ticks a pull-to-push helper,
 * which calls the retrieval function with the cache's latest modification time and hands the
 * results to AchievementCache.Update. The cache calls UpdateAchievement for every new or newer
 * achievement, and that method invokes each subscriber whose predicate accepts it. A single lock
 * guards the subscriber list across subscribing, disposing, dispatching and Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Polling;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    internal sealed class AchievementEntityContext : IAchievementEntityContext
    {
        private readonly AchievementCache mAchievementCache;
        private readonly IAsyncPushToPull mAsyncPullToPush;
        private readonly ILogger mLogger;
        private readonly Func<DateTime, IPromise<IEnumerable<Achievement>>> mRetrieveModifiedAchievementsFunc;
        private readonly object mLock = new object();
        private readonly List<PredicateCallbackItem> mPredicateCallbackCollection = new List<PredicateCallbackItem>();

        public AchievementEntityContext(IUtilitiesFactory utilitiesFactory,
                                        Func<DateTime, IPromise<IEnumerable<Achievement>>>
                                            retrieveModifiedAchievementsFunc, DateTime initialDate, ILogger logger)
        {
            mRetrieveModifiedAchievementsFunc = retrieveModifiedAchievementsFunc;
            mLogger = logger;
            // The cache seeds its high-water mark from initialDate and sends both new and updated
            // achievements to UpdateAchievement.
            mAchievementCache = new AchievementCache(UpdateAchievement) { LatestModificationTime = initialDate };
            mAsyncPullToPush = utilitiesFactory.GetAsyncPullToPush(
                () =>
                    {
                        mLogger.Debug(
                            "Refreshing achievements. Modification timestamp {0}",
                            mAchievementCache.LatestModificationTime);
                        // LatestModificationTime is read when each pull runs, not when the helper
                        // is built, so every poll asks only for items modified since the newest
                        // one already seen.
                        return mRetrieveModifiedAchievementsFunc.Invoke(mAchievementCache.LatestModificationTime);
                    },
                mAchievementCache.Update);
        }

        private void UpdateAchievement(Achievement achievement)
        {
            lock (mLock)
            {
                // Snapshots the list with ToList before iterating. The lock is re-entrant on the
                // same thread, so a callback that disposes its own subscription would otherwise
                // change the list during enumeration and throw.
                mPredicateCallbackCollection
                    .ToList()
                    .Where(predicateCallbackItem => predicateCallbackItem.Predicate.Invoke(achievement))
                    .Apply(
                        predicateCallbackItem => predicateCallbackItem.Callback.Invoke(achievement));
            }
        }

        public IDisposable SubscribeToAchievement(Func<Achievement, bool> predicate, Action<Achievement> callback)
        {
            PredicateCallbackItem predicateCallbackItem = new PredicateCallbackItem { Predicate = predicate, Callback = callback };
            lock (mLock)
            {
                mPredicateCallbackCollection.Add(predicateCallbackItem);
            }

            // Disposing removes this exact item. PredicateCallbackItem does not override Equals,
            // so removal is by reference, and registering the same delegates twice yields two
            // independent subscriptions.
            return new AutoDisposable(
                () =>
                    {
                        lock (mLock)
                        {
                            mPredicateCallbackCollection.Remove(predicateCallbackItem);
                        }
                    });
        }

        public void Refresh()
        {
            bool canRefresh;
            lock (mLock)
            {
                canRefresh = mPredicateCallbackCollection.Any();
            }

            // With no subscribers, no request is made at all.
            if (canRefresh)
            {
                mAsyncPullToPush.OnTick();
            }
        }
    }
}
