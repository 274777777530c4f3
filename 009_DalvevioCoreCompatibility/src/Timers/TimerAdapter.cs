using System;
using Dalvevio.Core.Compatibility.Functional;
using Timer = System.Timers.Timer;

namespace Dalvevio.Core.Compatibility.Timers
{
    /// <summary>
    /// Simple wrapper around a standard .Net Timer
    /// </summary>
    public sealed class TimerAdapter : ITimer
    {
        /// <summary>
        /// The m timer
        /// </summary>
        private readonly Timer mTimer = new Timer();

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerAdapter"/> class.
        /// </summary>
        public TimerAdapter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimerAdapter" /> class.
        /// </summary>
        /// <param name="pollingInterval">The polling interval.</param>
        public TimerAdapter(TimeSpan pollingInterval)
        {
            // This constructor starts the timer immediately. The parameterless one leaves it
            // disabled at System.Timers.Timer's default interval of 100 ms.
            Interval = pollingInterval;
            IsEnabled = true;
        }

        /// <summary>
        /// Indicates whether a timer is enabled and triggers its SubscribeTick event or not. If IsEnabled is false, no SubscribeTick event will be triggered on its own. If true, the events are triggered by its own, set by the Interval property.
        /// </summary>
        /// <returns>true if this instance is enabled; otherwise, false. Gets or sets a bool indicating whether the timer should raise SubscribeTick events.
        /// </returns>
        public bool IsEnabled
        {
            get { return mTimer.Enabled; }
            set { mTimer.Enabled = value; }
        }

        /// <summary>
        /// Indicates the interval on which the timer triggers its SubscribeTick event.
        /// </summary>
        /// <returns>
        /// The Interval property is a TimeSpan indicating the duration between two subsequent SubscribeTick events.
        /// </returns>
        public TimeSpan Interval
        {
            get { return TimeSpan.FromMilliseconds(mTimer.Interval); }
            // System.Timers.Timer takes milliseconds as a double, so TimeSpan.FromSeconds(1.5)
            // becomes 1500. A zero or negative value throws ArgumentException.
            set { mTimer.Interval = value.TotalMilliseconds; }
        }

        /// <summary>
        /// Call this function to subscribe a event handler for a Elapsed event.
        /// </summary>
        /// <param name="action">Called on each timer tick (ticks as often as the Interval property)</param>
        public IDisposable SubscribeTick(Action action)
        {
            // Elapsed is raised on a thread-pool thread by default. Subscribers therefore run off
            // the calling thread and can overlap if one takes longer than the interval.
            var handler = new System.Timers.ElapsedEventHandler((sender, args) => action());
            mTimer.Elapsed += handler;
            // Keeping the same handler instance is what allows the subscription to be removed.
            return new AutoDisposable(() => mTimer.Elapsed -= handler);
        }

        /// <summary>
        /// Starts tick.
        /// </summary>
        public void Start()
        {
            mTimer.Start();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            mTimer.Stop();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            mTimer.Dispose();
        }
    }
}
