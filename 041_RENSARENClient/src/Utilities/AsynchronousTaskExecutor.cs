using System;
using System.Collections;
using Dalvevio.ArtificalIntelligence.QUATAZA.Threading;
using RENSAREN.UnityCommons;

namespace RENSAREN.Client.Utilities
{
    
    /// <summary>
    ///     AsynchronousTaskExecutor is a way of delegating potential long running tasks to another thead and notify
    ///     once any possible result is available.
    /// </summary>
    /// <remarks>
    ///     Important! You can not interact with Unity from the same thread as <see cref="BackgroundThread"/> is running.
    ///     In fact, the work delegate <see cref="BackgroundThread.Run"/> may not have <see cref="UnityEngine"> as a dependency!
    ///     If a long living thread is needed it should be created within <paramref name="work"/>.
    ///     The <paramref name="exception"/> delegate is called within the originating Unity thread.
    /// </remarks>
    public class AsynchronousTaskExecutor
    {
        private readonly Action mSuccessCallback;
        private readonly Action<Exception> mExceptionCallback;
        private readonly BackgroundThread mBackgroundWorker;

        private BackgroundThreadResult mResult;
        private readonly object mLock = new object();

        /// <summary>
        ///     Initializes a new instance of the <see cref="AsynchronousTaskExecutor" /> class.
        /// </summary>
        /// <param name="coroutineService">The coroutine service.</param>
        /// <param name="work">The work.</param>
        /// <param name="success">The success.</param>
        /// <param name="exception">The exception.</param>
        public AsynchronousTaskExecutor(ICoroutineService coroutineService, Action work, Action success,
            Action<Exception> exception, bool runSynchronousForDebug = false)
        {
            mSuccessCallback = success;
            mExceptionCallback = exception;

            mBackgroundWorker = new BackgroundThread();
            mBackgroundWorker.ResultAction += OnWorkFinished;
            mBackgroundWorker.DebugInMainThread = runSynchronousForDebug;
            mBackgroundWorker.Run((context, progress) =>
                                  {
                                      work();
                                      return null;
                                  }, BackgroundThreadNullContext.Instance);

            coroutineService.StartCoroutine(WaitForThreadFinished());
        }

        /// <summary>
        /// Raised by the background thread; the lock makes the result handoff to the polling
        /// coroutine visible across threads.
        /// </summary>
        private void OnWorkFinished(BackgroundThreadResult result)
        {
            lock (mLock)
            {
                mResult = result;
            }
        }

        private IEnumerator WaitForThreadFinished()
        {
            // Checks once per frame until the worker has delivered a result.
            while (true)
            {
                lock (mLock)
                {
                    if (mResult != null)
                    {
                        break;
                    }
                }

                yield return null;
            }

            // The worker is disposed before either callback runs, so callbacks must not rely on
            // it.
            mBackgroundWorker.Dispose();

            // The result is read outside the lock; it is only written once, before the loop exits.
            if (mResult.Success)
            {
                mSuccessCallback();
            }
            else
            {
                mExceptionCallback(mResult.Exception);
            }
        }
    }
}
