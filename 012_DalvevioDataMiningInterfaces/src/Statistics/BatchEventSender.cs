namespace Dalvevio.DataMining.Interfaces.Statistics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Core.Compatibility.Networking;
    using Dalvevio.Core.Compatibility.Timers;
    using Dalvevio.DataMining.Interfaces.Utilities;

    /// <summary>
    /// Sends events to a centralized datamining.
    /// The events are first added to the cache, and sent periodically in batches to a server.
    /// In case the event sending fails, it is enqueued to be sent again latter.
    /// </summary>
    internal sealed class BatchEventSender : IBatchEventSender, IDisposable
    {
        /// <summary>
        /// The cache where the events sent to the service are stored until they are sent in a batch.
        /// In case the batch sending fails, the events are added back to the cache and retried later.
        /// </summary>
        public readonly Cache<GameEvent> Cache;

        /// <summary>
        /// This object is responsible for actually sending the events.
        /// </summary>
        public readonly INetworkSender NetworkSender;

        /// <summary>
        /// Controls the rate at which events are sent.
        /// </summary>
        public readonly IThrottle Throttle;

        /// <summary>
        /// The object used for synchronization
        /// </summary>
        private readonly object mSync = new object();

        /// <summary>
        /// Specifies the maximum number of events to be sent at the same time.
        /// </summary>
        private readonly int mBatchLimit;

        /// <summary>
        /// Is set to true when <see cref="Dispose"/> is called.
        /// </summary>
        private bool mIsDisposed;

        /// <summary>
        /// A flag that is set to true while the events in queue are being sent.
        /// </summary>
        private bool mIsSending;

        /// <param name="environment">Environment for batch event sender.</param>
        internal BatchEventSender(IStatisticSenderEnvironment environment)
        {
            // The batch limit is checked before anything else is built, so a bad configuration
            // fails without creating a cache, sender or timer.
            if (environment.StatisticsSenderConfiguration.BatchLimit < 1)
            {
                throw new ArgumentException("StatisticsSenderConfiguration.BatchLimit can't be less than 1");
            }

            // Cache size and logger come straight from configuration; the cache holds events
            // between throttle ticks and across failed sends.
            Cache = new Cache<GameEvent>(
                environment.StatisticsSenderConfiguration.CacheSize,
                environment.Logger);
            NetworkSender = CreateNetworkSender(environment);
            // Subscribing here wires TryFlush and HasNewItems to the throttle, so flushing starts
            // as soon as the throttle fires.
            Throttle = SubscribeForThrottle(
                new Throttle(
                    environment.StatisticsSenderConfiguration.ThrottlingInterval,
                    new TimerAdapter()));
            mBatchLimit = environment.StatisticsSenderConfiguration.BatchLimit;
        }

        /// <param name="cache"><see cref="Cache"/></param>
        /// <param name="networkSender"><see cref="NetworkSender"/></param>
        /// <param name="throttle">Throttle.</param>
        /// <param name="batchLimit">Batch limit.</param>
        internal BatchEventSender(
            Cache<GameEvent> cache,
            INetworkSender networkSender,
            IThrottle throttle,
            int batchLimit)
        {
            // Same rule as the configuration constructor: a batch of zero or fewer events could
            // never drain the cache.
            if (batchLimit < 1)
            {
                throw new ArgumentException("BatchLimit can't be less than 1");
            }

            Cache = cache;
            NetworkSender = networkSender;
            mBatchLimit = batchLimit;
            // Assigned last so the cache and network sender are already set when the throttle can
            // first call TryFlush.
            Throttle = SubscribeForThrottle(throttle);
        }

        /// <summary>
        /// Disposes all used objects and sends the current events.
        /// </summary>
        public void Dispose()
        {
            // The throttle is disposed before the final flush so no timer-driven flush starts
            // while Dispose is flushing.
            if (Throttle != null)
            {
                Throttle.Dispose();
            }

            // A second Dispose call does not flush again; the throttle may still be disposed
            // twice.
            if (!mIsDisposed)
            {
                TryFlush();
            }

            mIsDisposed = true;
        }

        /// <summary>
        /// Creates the network sender by configuration, throws for unrecognized values.
        /// </summary>
        /// <param name="environment">The environment to create custom object depending on configuration.</param>
        /// <returns>Network sender.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "NetworkSender", Justification = "NetworkSender is the class name")]
        private INetworkSender CreateNetworkSender(
            IStatisticSenderEnvironment environment)
        {
            // The configured value is matched against the full type name, so a short class name or
            // different casing falls through to the exception.
            if (environment.StatisticsSenderConfiguration.NetworkSender == typeof(NullNetworkSender).FullName)
            {
                return
                    new NullNetworkSender
                    {
                        Logger = environment.Logger
                    };
            }

            if (environment.StatisticsSenderConfiguration.NetworkSender == typeof(HttpNetworkSender).FullName)
            {
                var config = environment.HttpNetworkSenderConfiguration;
                IWebClient web =
                    new WebClient(
                        new WebClientImpl(environment.WebRequestFactory));
                return new HttpNetworkSender(environment.Logger, web, config);
            }

            // The message lists the rejected value and both accepted full type names.
            throw new InvalidConfigurationException(string.Format(
                CultureInfo.InvariantCulture, "{3} section NetworkSender attribute value '{0}' is not supported. Use '{1}' or '{2}'.",
                environment.StatisticsSenderConfiguration.NetworkSender,
                typeof(HttpNetworkSender).FullName,
                typeof(NullNetworkSender).FullName,
                typeof(StatisticsSenderConfiguration).FullName));
        }

        /// <summary>
        /// Observable API: Subscribes <see cref="TryFlush"/> to throttle's Throttle method.
        /// </summary>
        /// <param name="throttle">The throttle to which subscribe.</param>
        /// <returns>parameter unmodified</returns>
        private IThrottle SubscribeForThrottle(
            IThrottle throttle)
        {
            throttle
                .Subscribe(TryFlush, HasNewItems);
            return throttle;
        }

        /// <summary>
        /// Adds the specified event to the cache.
        /// </summary>
        /// <param name="eventToSend">Event to send.</param>
        public void Send([NotNull] GameEvent eventToSend)
        {
            if (eventToSend == null)
            {
                throw new ArgumentNullException("eventToSend");
            }

            // Duplicates are checked before Put, so a rejected event never reaches the cache.
            VerifyParameterUniqueness(eventToSend);

            Cache.Put(eventToSend);
        }

        private static void VerifyParameterUniqueness(GameEvent eventToSend)
        {
            string[] duplicates = GetDuplicatedParameterNames(eventToSend.Parameters).ToArray();
            if (!duplicates.IsEmpty())
            {
                var duplicateNames = string.Join(", ", duplicates);
                throw new ArgumentException("Event contains duplicated parameter names: " + duplicateNames);
            }
        }

        private static IEnumerable<string> GetDuplicatedParameterNames(Dictionary<string, object> parameters)
        {
            // An empty dictionary has no duplicates; returning early skips building the groups.
            if (parameters.Count < 1)
            {
                return System.Linq.Enumerable.Empty<string>();
            }

            // Keys are grouped by lower-cased name, so "Score" and "score" count as duplicates
            // even though the dictionary holds both. Each reported name is the lower-cased key.
            var groups = from x in parameters.Keys
                         group x by x.ToLower();
            return from x in groups
                   where x.Count() > 1
                   select x.Key;
        }

        /// <summary>
        /// Tries to flush. This method is subscribed to the Throttle.
        /// Sends a batch of events up to the BatchLimit configuration parameter.
        /// If sending of events to the server fails, the events are not removed from the cache.
        /// </summary>
        /// <remarks>
        /// This method is semi thread-safe to allow multiple threads to call it at almost the same time, without any consequences:
        /// Only the last started call will succeed, the other calls return immediately.
        /// The idea is that the last call always has "newer" events or the same list as the other calls.
        /// </remarks>
        private void TryFlush()
        {
            // Only the flag check and set are locked; the send loop runs outside the lock so Send
            // and other callers are not blocked during network I/O.
            lock (mSync)
            {
                if (mIsSending)
                {
                    return;
                }

                mIsSending = true;
            }

            // Batches keep going until the cache is empty. With a limit of 100 and 250 cached
            // events, three sends of 100, 100 and 50 are made.
            while (!Cache.IsEmpty())
            {
                List<GameEvent> events = Cache.Get(mBatchLimit);

                bool success = NetworkSender.TrySend(events);
                if (success)
                {
                    Cache.Commit();
                }
                else
                {
                    // On failure the batch goes back to the cache and the loop stops, so a failing
                    // endpoint is tried once per flush, not repeatedly.
                    Cache.Rollback();
                    break;
                }
            }

            // Cleared without the lock; a call that arrived while this one was sending has already
            // returned.
            mIsSending = false;
        }

        /// <summary>
        /// Returns true if there are still games events in the sending queue.
        /// </summary>
        /// <returns>True if there are still games events in the sending queue.</returns>
        private bool HasNewItems()
        {
            // The throttle uses this to skip flushing when nothing is cached.
            return !Cache.IsEmpty();
        }
    }
}
