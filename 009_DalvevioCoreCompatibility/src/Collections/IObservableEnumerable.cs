using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Collections
{
    /// <summary>
    /// A sequence that can be enumerated at any time and tells its subscribers when it changed.
    /// </summary>
    public interface IObservableEnumerable<T> : IEnumerable<T>
    {
        /// <summary>
        /// The handler receives the changed sequence; disposing the result ends the subscription.
        /// </summary>
        IDisposable SubscribeForChanges(Action<IObservableEnumerable<T>> handler);
    }
}
