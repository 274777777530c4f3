/*
 * Routes fired events to listeners subscribed by event type, with optional per-listener conditions
 * and with predicate filters, which are also subscribed and unsubscribed by event type.
 */
namespace Dalvevio.Core.Compatibility.Events {
    using System;

    public interface IEventDispatcher {
        void SubscribeListener<T>(Action<T> listener) where T : IEvent;
        void SubscribeListener<T>(Action<T> listener, Predicate<T> condition) where T : IEvent;
        void SubscribeFilter<T>(Predicate<T> filter) where T : IEvent;
        void UnsubscribeListener<T>(Action<T> listener) where T : IEvent;
        void UnsubscribeFilter<T>(Predicate<T> filter) where T : IEvent;

        /// <summary>
        /// Settable hooks: one receives an event that no listener took, and the other two receive
        /// the event with an exception thrown while filtering or while listening.
        /// </summary>
        Action<IEvent> OnEventWithoutListener { get; set; }
        Action<IEvent, Exception> OnExceptionThrownWhileFiltering { get; set; }
        Action<IEvent, Exception> OnExceptionThrownWhileListening { get; set; }

        void Fire(IEvent ev);
    }
}
