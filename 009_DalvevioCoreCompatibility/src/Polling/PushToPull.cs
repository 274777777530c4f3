using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.Core.Compatibility.Polling
{
    /// <summary>
    /// PushToPull and its counterpart, AsyncPullToPush are generic polling classes. They are responsible for
    /// - construct a potentially large amount of objects on a regular basis
    /// - pushing these objects back to their owner who is responsible for storing them.
    /// </summary>
    public sealed class PushToPull<T> : IPushToPull
    {
        /// <summary>
        /// Pulls synchronously and pushes each item in order on the thread that calls OnTick. An
        /// exception from push stops the rest of that batch.
        /// </summary>
        private readonly Func<IEnumerable<T>> mPull;
        private readonly Action<T> mPush;

        public PushToPull([NotNull] Func<IEnumerable<T>> pull, [NotNull] Action<T> push)
        {
            if (pull == null)
            {
                throw new ArgumentNullException("pull");
            }

            if (push == null)
            {
                throw new ArgumentNullException("push");
            }

            mPull = pull;
            mPush = push;
        }

        public void OnTick()
        {
            // mPull runs again on every tick. An empty sequence pushes nothing.
            foreach (var t in mPull())
            {
                mPush(t);
            }
        }
    }
}
