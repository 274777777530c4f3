/*
 * Controllable timer: its enabled state and interval are settable, Start and Stop control it, and
 * tick subscriptions return disposable handles.
 */
namespace Dalvevio.Core.Compatibility.Timers {
    using System;

    public interface ITimer : IDisposable {
        bool IsEnabled { get; set; }
        TimeSpan Interval { get; set; }

        IDisposable SubscribeTick(Action action);

        void Start();
        void Stop();
    }
}
