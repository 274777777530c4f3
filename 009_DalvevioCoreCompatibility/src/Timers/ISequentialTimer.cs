/*
 * Disposable timer with a read-only interval; tick actions are subscribed through disposable
 * handles.
 */
namespace Dalvevio.Core.Compatibility.Timers {
    using System;

    public interface ISequentialTimer : IDisposable {
        TimeSpan Interval { get; }

        IDisposable SubscribeForTick(Action action);
    }
}
