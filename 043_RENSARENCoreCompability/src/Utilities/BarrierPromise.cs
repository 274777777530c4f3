/*
 * Joins two promises into one that reports both values together. Each source promise stores its
 * value and a flag when it resolves. The done handler runs once both values are stored and a
 * handler is set, so it does not matter whether the values or the handler come first. Errors from
 * either source are stored, and only the first one is passed to the error handler.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Core.Compability.Interfaces.Utilities;

namespace RENSAREN.Core.Compability.Utilities
{
    public class BarrierPromise<TFirst, TSecond> : IMultiPromise<TFirst, TSecond>
    {
        private TFirst mCachedFirst;
        private bool mFirstHasBeenCached;
        private TSecond mCachedSecond;
        private bool mSecondHasBeenCached;
        private Exception mException;

        private Action<TFirst, TSecond> mOnDone;
        private Action<Exception> mOnError;

        public BarrierPromise(IPromise<TFirst> first, IPromise<TSecond> second){
            first.Then(SyncFirst).OnError(p => CacheException(p.Error));
            second.Then(SyncSecond).OnError(p => CacheException(p.Error));
        }

        private void CacheException(Exception error)
        {
            // Only the first error is kept and reported; later errors from the other promise are
            // ignored.
            if (mException != null)
                return;

            mException = error;
            if (mOnError != null)
                mOnError(mException);
        }

        private void SyncFirst(IPromise<TFirst> promise)
        {
            mCachedFirst = promise.Value;
            mFirstHasBeenCached = true;

            if (ThenCallbackShouldBeCalled)
                mOnDone(mCachedFirst, mCachedSecond);
        }

        private void SyncSecond(IPromise<TSecond> promise)
        {
            mCachedSecond = promise.Value;
            mSecondHasBeenCached = true;

            if (ThenCallbackShouldBeCalled)
                mOnDone(mCachedFirst, mCachedSecond);
        }

        /// <summary>
        /// Calls the handler at once if both values are already in, and again for any later value
        /// that makes the check true. Replacing the handler drops the previous one.
        /// </summary>
        public IMultiPromise<TFirst, TSecond> Then(Action<TFirst, TSecond> onDone)
        {
            mOnDone = onDone;

            if (ThenCallbackShouldBeCalled)
                mOnDone(mCachedFirst, mCachedSecond);

            return this;
        }

        /// <summary>
        /// Reports an earlier error at once, so a late handler still sees it.
        /// </summary>
        public void OnError(Action<Exception> onError)
        {
            mOnError = onError;

            if (mException != null)
                mOnError(mException);
        }

        private bool ThenCallbackShouldBeCalled
        {
            get { return mFirstHasBeenCached && mSecondHasBeenCached && mOnDone != null; }
        }
    }
}
