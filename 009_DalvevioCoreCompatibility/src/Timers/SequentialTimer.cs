using System;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Timers
{
    /// <summary>
    /// Executes actions sequentially in a specified interval
    /// </summary>
    public sealed class SequentialTimer : ISequentialTimer
    {
        /// <summary>
        /// The m subscription
        /// </summary>
        private readonly IDisposable mSubscription;

        /// <summary>
        /// Gets or sets the delayer.
        /// </summary>
        /// <value>
        /// The delayer.
        /// </value>
        internal IDelayer Delayer { get; private set; }

        /// <summary>
        /// Gets or sets the handler.
        /// </summary>
        /// <value>
        /// The handler.
        /// </value>
        internal IAotCompatibleAction Handler { get; private set; }

        /// <summary>
        /// Gets or sets the interval.
        /// </summary>
        /// <value>
        /// The interval.
        /// </value>
        public TimeSpan Interval { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SequentialTimer"/> class.
        /// </summary>
        /// <param name="delayer">The delayer.</param>
        /// <param name="handler">The handler.</param>
        /// <param name="interval">The interval.</param>
        public SequentialTimer(IDelayer delayer, IAotCompatibleAction handler, TimeSpan interval)
        {
            Delayer = delayer;
            Handler = handler;
            Interval = interval;

            // Subscribing before the first CallMeBackIn ensures the first callback is not missed.
            mSubscription = delayer.SubscribeForCallback(OnDelayerCallback);
            Delayer.CallMeBackIn(Interval);
        }

        /// <summary>
        /// Called when [delayer callback].
        /// </summary>
        internal void OnDelayerCallback()
        {
            // The next delay starts only after the handler returns, so ticks never overlap.
            // Example: an Interval of 1 s and a handler taking 300 ms give about 1.3 s between
            // starts.
            Handler.Invoke();
            Delayer.CallMeBackIn(Interval);
        }

        /// <summary>
        /// Self explanatory. Forwards action to handler.
        /// </summary>
        /// <param name="action">The action.</param>
        public IDisposable SubscribeForTick(Action action)
        {
            return Handler.Subscribe(action);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Detaches from the delayer only. The delayer is not disposed, and a delay already
            // pending still elapses.
            mSubscription.Dispose();
        }
    }
}
