/*
 * Runs a subscribed action on each timer tick whenever a subscribed predicate returns true. The
 * constructor sets the timer interval to the due time, enables the timer and hooks the tick
 * handler. That handler calls the stored delegates directly, so Subscribe needs to come before the
 * first tick.
 */
namespace Dalvevio.DataMining.Interfaces.Utilities
{
    using System;

    using Dalvevio.Core.Compatibility.Timers;

    internal sealed class Throttle : IThrottle
    {
        private Action mAction;
        private Func<bool> mPredicate;

        #region Properties

        public TimeSpan DueTime { get; private set; }
        public ITimer Timer { get; private set; }

        #endregion

        #region Constructor

        public Throttle(TimeSpan dueTime, ITimer timer)
        {
            DueTime = dueTime;
            Timer = timer;
            timer.Interval = dueTime;
            timer.IsEnabled = true;
            timer.SubscribeTick(
                () =>
                    {
                        if (mPredicate())
                        {
                            mAction();
                        }
                    });
        }
        #endregion

        #region Methods

        public void Subscribe(Action action, Func<bool> predicate)
        {
            // Overwrites any earlier pair; only one action and one predicate are kept.
            mAction = action;
            mPredicate = predicate;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose()
        {
            if (Timer != null)
            {
                Timer.Stop();
                Timer.Dispose();
                // Setting Timer to null makes a repeat Dispose do nothing.
                Timer = null;
            }
        }

        #endregion
    }
}
