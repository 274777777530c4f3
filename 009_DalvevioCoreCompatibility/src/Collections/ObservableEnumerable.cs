using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.Core.Compatibility.Collections
{
    /// <summary>
    /// General purpose wrapper over a collection, which allows dynamically fetch and expose data collection and subscribe for future changes in it
    /// This way it's possible to avoid complex code needed to declare, implement and invoke events exposed by the collection during change and possible dead lock (especially in async code)
    /// </summary>
    /// <typeparam name="T">Type of the elements in the collection</typeparam>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Name ObservableCollection is occupied by Caliburn.Micro")]
    [Virtual]
    public class ObservableEnumerable<T> : IObservableEnumerable<T>
    {
        /// <summary>
        /// Invoked on every enumeration, so each foreach sees the current data rather than a
        /// snapshot taken at construction.
        /// </summary>
        private readonly Func<IEnumerable<T>> mSequence;
        /// <summary>
        /// Receives the caller's change callback and returns the handle that ends the subscription
        /// when disposed.
        /// </summary>
        private readonly Func<Action<IObservableEnumerable<T>>, IDisposable> mHandler;

        /// <summary>
        /// Create new instance of observable enumerable
        /// </summary>
        /// <param name="sequence">function returning sequence</param>
        /// <param name="handler">handler registering for collection change</param>
        public ObservableEnumerable(
            Func<IEnumerable<T>> sequence,
            Func<Action<IObservableEnumerable<T>>, IDisposable> handler)
        {
            mSequence = sequence;
            mHandler = handler;
        }

        public IDisposable SubscribeForChanges(Action<IObservableEnumerable<T>> handler)
        {
            // The subscription behaviour is entirely that of the supplied handler; this class adds
            // no event of its own, so it holds no lock that could deadlock.
            return mHandler.Invoke(handler);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mSequence.Invoke().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
