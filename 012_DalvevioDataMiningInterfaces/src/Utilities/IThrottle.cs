/*
 * Defines a disposable contract that registers an action with a boolean predicate and exposes a
 * due time and timer.
 */
using System;
using Dalvevio.Core.Compatibility.Timers;

namespace Dalvevio.DataMining.Interfaces.Utilities
{
    internal interface IThrottle : IDisposable
    {
        void Subscribe(Action action, Func<bool> predicate);
        TimeSpan DueTime { get; }
        ITimer Timer { get; }
    }
}
