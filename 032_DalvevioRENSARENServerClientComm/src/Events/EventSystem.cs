/*
 * Routes events to listeners by the event's class hierarchy. Register inspects an interest once: a
 * publisher is attached to this system, a catch-all listener goes into its own list, and for each
 * IEventListener<T> it implements, a typed handler is built by reflection and filed under T.
 * Dispatch gathers the handlers for every class from the event's runtime type up to object. It
 * runs the catch-all listeners first and then the typed ones, and it holds events passed to
 * DispatchLate until the outermost delivery has finished.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dalvevio.Events {
    /// <summary>
    /// Delivers the events of registered publishers to registered listeners, synchronously and in
    /// the order the listeners were registered. A listener of IEventListener&lt;T&gt; receives the
    /// events whose runtime type is T or derives from T; an AnEventListener receives all events.
    /// </summary>
    public class EventSystem : IEventSystem {
        #region Fields

        /// <summary>
        /// Looked up by name once. Register closes it over each listener's event type to get a
        /// handler that casts the object back to T.
        /// </summary>
        private static readonly MethodInfo sCreateHandler =
            typeof(EventSystem).GetMethod("CreateHandler", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// Holds every registered interest. Add and Remove returning false make repeated Register
        /// or Unregister calls no-ops, and Dispatch checks this set to skip interests removed
        /// during a delivery.
        /// </summary>
        private readonly HashSet<IEventSystemInterest> mRegistered = new HashSet<IEventSystemInterest>();

        /// <summary>
        /// Keyed by the T of IEventListener&lt;T&gt;. Each entry pairs the interest with its
        /// handler, so Unregister can remove it by reference.
        /// </summary>
        private readonly Dictionary<Type, List<KeyValuePair<IEventSystemInterest, Action<object>>>> mListeners =
            new Dictionary<Type, List<KeyValuePair<IEventSystemInterest, Action<object>>>>();

        private readonly List<AnEventListener> mCatchAllListeners = new List<AnEventListener>();

        /// <summary>
        /// Holds the events deferred by DispatchLate; mDispatchDepth counts the Dispatch calls
        /// currently on the stack, and it rises above one when a listener dispatches.
        /// </summary>
        private readonly Queue<IEvent> mLateEvents = new Queue<IEvent>();
        private int mDispatchDepth;

        #endregion

        #region Registration

        public void Register(IEventSystemInterest interest) {
            if (interest == null || !mRegistered.Add(interest)) {
                return;
            }

            var publisher = interest as AnEventPublisher;
            if (publisher != null) {
                publisher.Attach(this);
            }

            var catchAll = interest as AnEventListener;
            if (catchAll != null) {
                mCatchAllListeners.Add(catchAll);
            }

            // An interest implementing both IEventListener<A> and IEventListener<B> gets one
            // handler under each type; if B derives from A, a B event reaches it twice.
            foreach (var listenerInterface in interest.GetType().GetInterfaces()) {
                if (!listenerInterface.IsGenericType || listenerInterface.GetGenericTypeDefinition() != typeof(IEventListener<>)) {
                    continue;
                }
                var eventType = listenerInterface.GetGenericArguments()[0];
                var handler = (Action<object>)sCreateHandler.MakeGenericMethod(eventType).Invoke(null, new object[] { interest });

                List<KeyValuePair<IEventSystemInterest, Action<object>>> listeners;
                if (!mListeners.TryGetValue(eventType, out listeners)) {
                    listeners = new List<KeyValuePair<IEventSystemInterest, Action<object>>>();
                    mListeners[eventType] = listeners;
                }
                listeners.Add(new KeyValuePair<IEventSystemInterest, Action<object>>(interest, handler));
            }
        }

        public void Unregister(IEventSystemInterest interest) {
            if (interest == null || !mRegistered.Remove(interest)) {
                return;
            }

            var publisher = interest as AnEventPublisher;
            if (publisher != null) {
                publisher.Detach(this);
            }

            var catchAll = interest as AnEventListener;
            if (catchAll != null) {
                mCatchAllListeners.Remove(catchAll);
            }

            foreach (var listeners in mListeners.Values) {
                listeners.RemoveAll(p => ReferenceEquals(p.Key, interest));
            }
        }

        private static Action<object> CreateHandler<T>(IEventSystemInterest interest) {
            var listener = (IEventListener<T>)interest;
            return eventData => listener.On((T)eventData);
        }

        #endregion

        #region Dispatching

        internal void Dispatch(IEvent eventData) {
            if (eventData == null) {
                return;
            }

            // Listeners are collected before any of them runs, so one that registers during the
            // delivery waits for the next event; one that unregisters is skipped.
            var types = new List<Type>();
            // Only the base-class chain is walked, so handlers filed under an interface type are
            // not found here. For a class Hit deriving from Damage, this yields Hit, Damage,
            // object.
            for (var type = eventData.GetType(); type != null; type = type.BaseType) {
                types.Add(type);
            }
            // Base-type listeners come first, as a base is more general than its derived types.
            types.Reverse();
            var receivers = new List<KeyValuePair<IEventSystemInterest, Action<object>>>();
            foreach (var type in types) {
                List<KeyValuePair<IEventSystemInterest, Action<object>>> listeners;
                if (mListeners.TryGetValue(type, out listeners)) {
                    receivers.AddRange(listeners);
                }
            }
            // Copied, so catch-all listeners added during the delivery do not change this loop.
            var catchAll = mCatchAllListeners.ToArray();

            // Decremented in finally, so a throwing listener does not leave the depth raised; any
            // late events it queued then wait for the next outermost Dispatch.
            mDispatchDepth++;
            try {
                foreach (var listener in catchAll) {
                    if (mRegistered.Contains(listener)) {
                        listener.Receive(eventData);
                    }
                }
                foreach (var receiver in receivers) {
                    if (mRegistered.Contains(receiver.Key)) {
                        receiver.Value(eventData);
                    }
                }
            } finally {
                mDispatchDepth--;
            }

            // Only the outermost call drains the queue. Each drained event is dispatched at depth
            // zero, so anything it queues is delivered before this loop ends.
            if (mDispatchDepth == 0) {
                while (mLateEvents.Count > 0) {
                    Dispatch(mLateEvents.Dequeue());
                }
            }
        }

        /// <summary>
        /// Called outside any delivery, it dispatches at once. Called from inside a listener, the
        /// event waits until the current event has reached everyone, and queued events keep their
        /// order.
        /// </summary>
        internal void DispatchLate(IEvent eventData) {
            if (mDispatchDepth == 0) {
                Dispatch(eventData);
            } else {
                mLateEvents.Enqueue(eventData);
            }
        }

        #endregion
    }
}
