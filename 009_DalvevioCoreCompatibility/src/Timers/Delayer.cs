using System;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.Core.Compatibility.Timers
{
    /// <summary>
    /// Performs deferred execution of a passed arbitrary synchronous method. 
    /// The callback is invoked on the thread driving ITimer.
    /// </summary>
    public sealed class Delayer : IDelayer
    {
        /// <summary>
        /// The handler.
        /// </summary>
        /// <value>
        /// The handler.
        /// </value>
        private IAotCompatibleAction Handler { get; set; } 

        /// <summary>
        /// The m timer
        /// </summary>
        private readonly ITimer mTimer;

        /// <summary>
        /// The m subscribe tick
        /// </summary>
        private readonly IDisposable mSubscribeTick;

        /// <summary>
        /// Initializes a new instance of the <see cref="Delayer"/> class.
        /// </summary>
        /// <param name="handler">The handler.</param>
        /// <param name="timer">The timer.</param>
        public Delayer(IAotCompatibleAction handler, ITimer timer)
        {
            // Subscribes to the timer here. Dispose removes only this subscription and does not
            // dispose the timer.
            Handler = handler;
            mTimer = timer;
            mSubscribeTick = mTimer.SubscribeTick(OnTimerTick);
        }

        /// <summary>
        /// Called when [timer tick].
        /// </summary>
        internal void OnTimerTick()
        {
            // Stopping first makes each delay fire once. It also lets the handler call
            // CallMeBackIn again without hitting the IsEnabled check.
            mTimer.Stop();
            Handler.Invoke();
        }

        /// <summary>
        /// Calls the provided handler as soon as the timeSpan is exceeded.
        /// </summary>
        /// <param name="timeSpan">The time span.</param>
        /// <exception cref="System.InvalidOperationException">Wait for delay to finish before calling it again</exception>
        public void CallMeBackIn(TimeSpan timeSpan)
        {
            // Only one pending delay is allowed. An overlapping request throws rather than
            // resetting the interval.
            if (mTimer.IsEnabled)
            {
                throw new InvalidOperationException("Wait for delay to finish before calling it again");
            }

            mTimer.Interval = timeSpan;
            mTimer.Start();
        }

        /// <summary>
        /// Self explanatory. Forwards action to handler.
        /// </summary>
        /// <param name="action">The action.</param>
        public IDisposable SubscribeForCallback(Action action)
        {
            return Handler.Subscribe(action);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (mSubscribeTick != null)
            {
                mSubscribeTick.Dispose();
            }
        }
    }
}
