/*
 * Turns periodic polling into pushed messages: each timer tick drives an adapter from the
 * utilities factory, which runs the polling request and hands each received message to
 * OnNewMessage. Handlers register per message type. OnNewMessage looks them up by the message's
 * exact runtime type, copies the list under a lock and posts each call to the synchronization
 * context. Polling runs only between StartPolling and StopPolling, and Dispose detaches from the
 * timer's ticks. The nested Factory builds dispatchers around a fixed instance, a shared timer or
 * a fresh timer per dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Diagnostic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Polling;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Threading;
using Dalvevio.Core.Compatibility.Timers;
using ReSharper = Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Messaging
{
    sealed class MessageDispatcher : IMessageDispatcher, IDisposable, IMessageSink
    {
        private readonly IDisposable mTimerSubscription;
        public ITimer PollingTimer { get; private set; }

        internal ILogger Logger { get; private set; }

        /// <summary>
        /// Maps each message type to its handler list; the list for a type is created on first Get,
        /// and every access goes through lock(mHandlers).
        /// </summary>
        private readonly ICachingDictionary<Type, IList<Action<Message>>> mHandlers = new CachingDictionary<Type, IList<Action<Message>>>(t => new List<Action<Message>>());

        internal ISynchronizationContext SynchronizationContext { get; private set; }

        public MessageDispatcher([ReSharper.NotNull]IUtilitiesFactory utilitiesFactory, [ReSharper.NotNull] ITimer pollingTimer, [ReSharper.NotNull] Func<IPromise<IEnumerable<Message>>> pollingRequest, [ReSharper.NotNull] ILogger logger, [ReSharper.NotNull] ISynchronizationContext synchronizationContext = null)
        {
            if (logger == null)
                throw new ArgumentNullException("logger");

            // Only a stopped timer is accepted; ticks start reaching this dispatcher once
            // StartPolling starts it.
            if (pollingTimer.IsEnabled)
                throw new ArgumentException("Polling timer is already started!!");


            PollingTimer = pollingTimer;
            Logger = logger;
            SynchronizationContext = synchronizationContext ?? TransientSynchronizationContext.Instance;
            // The adapter pulls through pollingRequest and pushes each resulting message into
            // OnNewMessage; its OnTick is what the timer calls.
            var asyncPushToPull = utilitiesFactory.GetAsyncPullToPush(pollingRequest, OnNewMessage);

            mTimerSubscription = pollingTimer.SubscribeTick(asyncPushToPull.OnTick);
        }

        public IDisposable Subscribe<TMessage>(Action<TMessage> handler) where TMessage : Message
        {
            // The cast holds because OnNewMessage invokes this list only for messages whose
            // runtime type is exactly TMessage, so a handler for a base type never sees derived
            // messages.
            Action<Message> particularMessageHandler = m => handler((TMessage)m);
            IList<Action<Message>> messageHandlers;
            lock (mHandlers)
            {
                messageHandlers = mHandlers.Get(typeof(TMessage));
                messageHandlers.Add(particularMessageHandler);
            }
            // Disposing removes this exact wrapper. Subscribing the same handler twice adds two
            // wrappers, each called and removed on its own, and a second Dispose finds nothing to
            // remove.
            return new AutoDisposable(() => { lock (mHandlers) messageHandlers.Remove(particularMessageHandler); });
        }

        public void StopPolling()
        {
            PollingTimer.Stop();
        }

        public void StartPolling()
        {
            PollingTimer.Start();
        }

        public void OnNewMessage(Message message)
        {
            if (message == null)
            {
                Logger.Warning("Received NULL message!");
                return;
            }

            Logger.Debug("Message [{0}]", message.GetType().Name);

            Action<Message>[] handlers;
            lock (mHandlers)
            {
                IList<Action<Message>> registered;
                // registered is null when no list exists for the type, and the message then
                // reaches no handler; a type whose handlers were all removed keeps an empty list
                // and also reaches none.
                mHandlers.TryGetValue(message.GetType(), out registered);
                if (registered == null)
                    return;
                // Copying under the lock lets handlers subscribe or unsubscribe while the loop
                // below runs, without changing the list being iterated, and keeps the lock free
                // while handlers are posted.
                handlers = new Action<Message>[registered.Count];
                registered.CopyTo(handlers, 0);
            }

            foreach (var handler in handlers)
            {
                var lockedHandler = handler;
                SynchronizationContext.Post(() => lockedHandler(message));
            }
        }


        public void Dispose()
        {
            // Only the tick subscription is released; the timer is neither stopped nor disposed
            // here.
            mTimerSubscription.Dispose();
        }

        [NamespaceClass]
        public static class Factory
        {
            /// <summary>This factory ignores the request and creates a dispatcher that always returns the same, given message dispatcher. It is used with unit tests.</summary>
            [ReSharper.UsedImplicitly("Can be used in unit tests")]
            public static IMessageDispatcherFactory FromMessageDispatcher(IMessageDispatcher messageDispatcher)
            {
                return new TransientFactory(messageDispatcher);
            }

            /// <summary>This factory always produces a message dispatcher that uses the given polling timer.</summary>
            public static IMessageDispatcherFactory FromPollingTimer(ITimer pollingTimer, ILogger logger)
            {
                // Every dispatcher it creates shares mPollingTimer, so once one of them has
                // started polling, the next Create throws ArgumentException from the constructor's
                // IsEnabled check.
                return new PollingTimerFactory(pollingTimer, logger);
            }


            public static IMessageDispatcherFactory FromPollingInterval(TimeSpan pollingInterval, ILogger logger, ISynchronizationContext synchContext)
            {
                return new PollingIntervalFactory(pollingInterval, logger, synchContext);
            }

            private sealed class TransientFactory : IMessageDispatcherFactory
            {
                public TransientFactory(IMessageDispatcher messageDispatcher)
                {
                    mMessageDispatcher = messageDispatcher;
                }

                private readonly IMessageDispatcher mMessageDispatcher;
                public IMessageDispatcher Create(Func<IPromise<IEnumerable<Message>>> pollingRequest)
                {
                    return mMessageDispatcher;
                }
            }
            private sealed class PollingTimerFactory : IMessageDispatcherFactory
            {
                public PollingTimerFactory(ITimer pollingTimer, ILogger logger)
                {
                    mPollingTimer = pollingTimer;
                    mLogger = logger;
                }

                private readonly ITimer mPollingTimer;
                private readonly ILogger mLogger;
                public IMessageDispatcher Create(Func<IPromise<IEnumerable<Message>>> pollingRequest)
                {
                    // No synchronization context is passed, so handlers are posted to the default
                    // one.
                    return new MessageDispatcher(new UtilitiesFactory(), mPollingTimer, pollingRequest, mLogger);
                }
            }

            private sealed class PollingIntervalFactory : IMessageDispatcherFactory
            {
                public PollingIntervalFactory(TimeSpan pollingInterval, ILogger logger, ISynchronizationContext synchContext)
                {
                    mPollingInterval = pollingInterval;
                    mLogger = logger;
                    mSynchContext = synchContext;
                }

                private readonly TimeSpan mPollingInterval;
                private readonly ILogger mLogger;
                private readonly ISynchronizationContext mSynchContext;

                [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "To be disposed in outer scope")]
                public IMessageDispatcher Create(Func<IPromise<IEnumerable<Message>>> pollingRequest)
                {
                    // Each dispatcher gets its own TimerAdapter set to the interval, so
                    // dispatchers created here poll independently of each other.
                    return new MessageDispatcher(new UtilitiesFactory(), new TimerAdapter { Interval = mPollingInterval }, pollingRequest, mLogger, mSynchContext);
                }
            }
        }
    }
}
