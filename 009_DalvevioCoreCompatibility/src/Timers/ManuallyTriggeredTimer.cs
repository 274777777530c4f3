using System;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Timers
{
    /// <summary>
    /// Implements the same interface as a regular ITimer but raises no events on its own. You have to call RaiseEvent to trigger a call to Subscribers.
    /// </summary>
    /// <example><code>
    /// using(var timer = new ManuallyTriggeredTimer())
    /// {
    ///     timer.SubscribeTick(() => Console.Write("Ticked!"));
    ///     // The next line writes "Ticked!" to the console
    ///     timer.RaiseEvent();
    /// }
    /// </code></example>
    public sealed class ManuallyTriggeredTimer : ITimer, ITrigger
    {
        /// <summary>
        /// The invalid operation message
        /// </summary>
        private const string INVALID_OPERATION_MESSAGE = "Requested operation is not applicable because tick are manually triggered";

        /// <summary>
        /// The m subscription storage
        /// </summary>
        private Action mSubscriptionStorage;

        /// <summary>
        /// The exact meaning depends on the inherited interface.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Indicates the interval on which the timer triggers its SubscribeTick event.
        /// </summary>
        /// <returns>Does not affect the timer and therefore always returns TimeSpan.Zero.
        /// </returns>
        public TimeSpan Interval
        {
            get { return TimeSpan.Zero; }
            // Setting the interval throws because ticks come only from RaiseEvent.
            set { throw new InvalidOperationException(INVALID_OPERATION_MESSAGE); }
        }

        /// <summary>
        /// Indicates whether a timer is enabled and triggers its SubscribeTick event or not. If IsEnabled is false, no SubscribeTick event will be triggered on its own. If true, the events are triggered by its own, set by the Interval property.
        /// </summary>
        /// <returns>Does not affect the timer and therefore always returns true.
        /// </returns>
        public bool IsEnabled
        {
            // Always reports true, so Delayer.CallMeBackIn throws on this timer. Setting the value
            // throws.
            get { return true; }
            set { throw new InvalidOperationException(INVALID_OPERATION_MESSAGE); }
        }

        /// <summary>
        /// Call this function to subscribe a event handler for a Elapsed event.
        /// </summary>
        /// <param name="action">Called on each timer tick (ticks as often as the Interval property)</param>
        public IDisposable SubscribeTick(Action action)
        {
            // Subscriptions are kept in a multicast delegate. An action subscribed twice runs
            // twice, and disposing one subscription removes one occurrence.
            mSubscriptionStorage += action;
            return new AutoDisposable(() => mSubscriptionStorage -= action);
        }

        /// <summary>
        /// Starts tick. Throws in the current incarnation.
        /// </summary>
        public void Start()
        {
            // Start and Stop both throw because there is no internal clock.
            throw new InvalidOperationException(INVALID_OPERATION_MESSAGE);
        }

        /// <summary>
        /// Stops this instance. Throws in the current incarnation.
        /// </summary>
        public void Stop()
        {
            throw new InvalidOperationException(INVALID_OPERATION_MESSAGE);
        }

        /// <summary>
        /// Fires the timer's tick event
        /// </summary>
        public void RaiseEvent()
        {
            // The delegate is copied first, so a handler that unsubscribes during the call does
            // not change this invocation.
            var subscriptions = mSubscriptionStorage;
            if (subscriptions != null)
            {
                subscriptions();
            }
        }
    }
}
