/*
 * Public entry point for reading achievements and subscribing to their changes per entity. Direct
 * reads and SetFlag go straight to the IAchievementReceiver. Subscriptions go to an
 * IAchievementEntityContext, which a CachingDictionary builds for each entity id through the
 * context factory. With a polling interval, a timer refreshes every context on each tick; without
 * one, callers drive polling through Refresh. Each constructor ends in Initialize, which assigns
 * the fields the other methods use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Polling;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Core.Compatibility.Timers;
using Dalvevio.Core.Compatibility.Networking;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using NotNullAttribute = Dalvevio.Core.Compatibility.Annotations.ReSharper.NotNullAttribute;

namespace Dalvevio.DataMining.Interfaces.Achievements
{
    public sealed class AchievementService : IAchievementService, IDisposable
    {
        /// <summary>
        /// Holds one context per entity id, keyed by that id. The factory delegate set in
        /// Initialize creates a context when one is first requested through Get.
        /// </summary>
        private CachingDictionary<string, IAchievementEntityContext> mEntityContexts;
        private IAchievementReceiver mAchievementReceiver;
        private ITimer mTimer;
        private ILogger mLogger;

        

        
        /// <summary>
        /// Defaults to a new HttpWebRequestFactory and a NullLogger.
        /// </summary>
        public AchievementService([NotNull]
                                   Uri url, TimeSpan? pollingInterval,
                                   [NotNull]
                                   ISynchronizationContext context)
            : this(url, pollingInterval, new HttpWebRequestFactory(), context, new NullLogger()) {}

        
        [SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:Dispose objects before losing scope",
            Justification = "Timer is disposed in method Dispose")]
        public AchievementService([NotNull]
                                   Uri url, TimeSpan? pollingInterval,
                                   [NotNull]
                                   IWebRequestFactory webRequestFactory,
                                   [NotNull]
                                   ISynchronizationContext synchronizationContext, ILogger logger)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            if (synchronizationContext == null)
            {
                throw new ArgumentNullException("synchronizationContext");
            }

            // Every request made through this client uses StatusCodeErrorHandler by default.
            WebClient httpClient = new WebClient(new WebClientImpl(webRequestFactory), synchronizationContext);
            httpClient.SetDefaultContext(
                @with =>
                    {
                        @with.ErrorHandler(new StatusCodeErrorHandler());
                    });

            ITimer timer = null;
            // A null interval leaves the timer null. Nothing then polls automatically, and Dispose
            // has nothing to release.
            if (pollingInterval != null)
            {
                timer = new TimerAdapter(pollingInterval.Value);
                timer.SubscribeTick(
                    () => mEntityContexts.Values
                        .Apply(ec =>
                               ec.Refresh()));
            }

            Initialize(new HttpAchievementReceiver(url, httpClient, new ServerMessageExtractor()),
                       timer,
                       new UtilitiesFactory(),
                       new AchievementEntityContextFactory(), logger);
        }

        internal AchievementService([NotNull]
                                     IAchievementReceiver achievementReceiver,
                                     [NotNull]
                                     ITimer timer,
                                     [NotNull]
                                     IUtilitiesFactory utilitiesFactory,
                                     [NotNull]
                                     IAchievementEntityContextFactory factory)
        {
            // Passes a NullLogger through to every context, so the ILogger calls in the contexts
            // always have a logger that is not null.
            Initialize(achievementReceiver, timer, utilitiesFactory, factory, new NullLogger());
        }

        private void Initialize(IAchievementReceiver achievementReceiver,
                                ITimer timer,
                                IUtilitiesFactory utilitiesFactory,
                                IAchievementEntityContextFactory factory,
                                ILogger logger)
        {
            mTimer = timer;
            mLogger = logger;
            mAchievementReceiver = achievementReceiver;

            // The delegate reads mLogger each time a context is built, so every context shares
            // this service's logger.
            mEntityContexts =
                new CachingDictionary<string, IAchievementEntityContext>(
                    entityId => factory.Create(entityId, utilitiesFactory, achievementReceiver, mLogger));
        }

        public IPromise<IEnumerable<Achievement>> GetAchievementsForEntity(string entityId, params string[] achievementAliases)
        {
            // Null or empty aliases mean all achievements, fetched with DateTime.MinValue as the
            // modified-since point. For example, GetAchievementsForEntity("x") with no aliases
            // returns every achievement for "x".
            return achievementAliases == null || achievementAliases.Length == 0
                       ? mAchievementReceiver.GetAccountAchievements(entityId, DateTime.MinValue)
                       : mAchievementReceiver.GetAchievementsForEntity(entityId, achievementAliases);
        }

        public IPromise<Nothing> SetFlag(string entityId, string achievementAlias, string flag)
        {
            return mAchievementReceiver.SetFlag(entityId, achievementAlias, flag);
        }

        public IDisposable SubscribeForAchievementChanges(string entityId, Action<Achievement> action)
        {
            // This overload filters on IsComplete, so only completed achievements reach the
            // callback.
            return SubscribeForAchievementChanges(entityId, a => a.IsComplete, action);
        }

        public IDisposable SubscribeForAchievementChanges(string entityId, Func<Achievement, bool> predicate, Action<Achievement> callback)
        {
            // The first subscription for an entity creates its context through Get. The returned
            // IDisposable removes the subscription from that context.
            return mEntityContexts.Get(entityId).SubscribeToAchievement(predicate, callback);
        }

        public void Refresh(string entityId)
        {
            // Looks the context up with GetValueOrDefault rather than Get, and does nothing when
            // that returns null.
            IAchievementEntityContext entityContext = mEntityContexts.GetValueOrDefault(entityId);
            if (entityContext != null)
            {
                entityContext.Refresh();
            }
        }

        public void Dispose()
        {
            // A second call, or a service built without a timer, returns here without doing
            // anything.
            if (mTimer == null)
            {
                return;
            }

            mTimer.Dispose();
            mTimer = null;
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<IEnumerable<Achievement>> GetAchievementsForAccount(string entityId,
                                                                             params long[] achievementIds)
        {
            // Follows the same rule as the alias version: null or empty ids fetch everything since
            // DateTime.MinValue.
            return achievementIds == null || achievementIds.Length == 0
                       ? mAchievementReceiver.GetAccountAchievements(entityId, DateTime.MinValue)
                       : mAchievementReceiver.GetAchievementsForAccount(entityId, achievementIds);
        }

        [Obsolete("Please use the overload that uses Aliases instead of Ids")]
        public IPromise<Nothing> SetFlag(string entityId, long achievementType, string flag)
        {
            return mAchievementReceiver.SetFlag(entityId, achievementType, flag);
        }
    }
}
