/*
 * Asks for a callback after a time span and subscribes actions to it, each through a disposable
 * handle.
 */
namespace Dalvevio.Core.Compatibility.Timers {
    using System;

    public interface IDelayer : IDisposable {
        void CallMeBackIn(TimeSpan timeSpan);
        IDisposable SubscribeForCallback(Action action);
    }
}
