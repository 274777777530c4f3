/*
 * Completes a non-generic Promise once, either successfully or with an exception, and posts
 * whichever handler is registered to the synchronization context copied from the factory at
 * construction. The promise is created with the source and carries the same factory. UnwrapPromise
 * lets another promise drive this one by routing its outcome into SetSuccessful or SetException.
 */
using System;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Compatibility.NewPromises
{
    public sealed class PromiseCompletionSource
    {
        private readonly ISynchronizationContext mSynchronizationContext;

        public Promise Promise { get; private set; }

        internal PromiseCompletionSource() : this(PromiseFactory.Current)
        {
        }

        internal PromiseCompletionSource(PromiseFactory factory)
        {
            mSynchronizationContext = factory.SynchronizationContext;

            Promise = new Promise()
                      {
                          Factory = factory
                      };
        }

        public void SetSuccessful()
        {
            // A second completion of either kind throws, so each source completes at most once.
            if (Promise.IsCompleted)
            {
                throw new InvalidOperationException("Cannot set result: Promise is already completed.");
            }

            Promise.IsCompleted = true;

            if (Promise.SuccessHandler != null)
            {
                mSynchronizationContext.Post(Promise.SuccessHandler);
            }
        }

        public void SetException(Exception exception)
        {
            if (Promise.IsCompleted)
            {
                throw new InvalidOperationException("Cannot set exception: Promise is already completed.", exception);
            }

            Promise.IsCompleted = true;
            Promise.InternalException = exception;

            if (Promise.ExceptionHandler != null)
            {
                // The exception is captured in the closure, so the posted handler receives this
                // completion's exception.
                mSynchronizationContext.Post(() => Promise.ExceptionHandler(exception));
            }
        }

        internal void UnwrapPromise(Promise deferredPromise)
        {
            deferredPromise.Observe(
                s => s.Success(SetSuccessful),
                e => e.Catch(SetException));
        }
    }
}
