using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Core.Compatibility.Polling
{
    /// <summary>
    /// Like PushToPull, but asynchronous. The Pull action returns a promise of an enumeration of some type.
    /// This class is responsible for registering a callback on this Promise and dispatching its items, or skipping the tick while the previous Promise is still pending.
    /// </summary>
    public sealed class AsyncPullToPush<T> : IAsyncPushToPull
    {
        private readonly Func<IPromise<IEnumerable<T>>> mPull;
        private readonly Action<T> mPush;

        /// <summary>
        /// Gets the ongoing operation.
        /// </summary>
        /// <value>
        /// The ongoing operation.
        /// </value>
        public IPromise<Nothing> OngoingOperation { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncPullToPush{T}"/> class.
        /// </summary>
        /// <param name="pull">The on background thread.</param>
        /// <param name="push">The callback on ui.</param>
        public AsyncPullToPush(Func<IPromise<IEnumerable<T>>> pull, Action<T> push)
        {
            mPull = pull;
            mPush = push;
        }

        /// <summary>
        /// Called when [tick].
        /// </summary>
        public void OnTick()
        {
            // Skips the tick while the previous pull is unfinished, so at most one pull is
            // outstanding at any time.
            if (OngoingOperation != null && !OngoingOperation.HasFinished)
            {
                return;
            }

            // The stored promise is what the next tick checks before starting another pull.
            OngoingOperation = ForwardToNothing();
        }

        /// <summary>
        /// Forwards to nothing.
        /// </summary>
        IPromise<Nothing> ForwardToNothing()
        {
            return mPull().ForwardToNothing(p
                    => p.Apply(mPush));
        }
    }
}
