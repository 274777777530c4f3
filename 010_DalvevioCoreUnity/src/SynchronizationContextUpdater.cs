using System;
using System.Threading;
using Dalvevio.Core.Compatibility.Threading;

namespace Dalvevio.Core.Unity
{
    /// <summary>
    /// The game's one synchronization context: work posted to it, from any thread, runs on the
    /// thread that calls Update (the main loop), at most once per UpdateRateInSeconds.
    /// </summary>
    public sealed class SynchronizationContextUpdater
    {
        private static readonly SynchronizationContextUpdater sInstance = new SynchronizationContextUpdater();

        private readonly ThreadSafeSynchronizationContext mSynchronizationContext = new ThreadSafeSynchronizationContext();
        private float mTimeSinceLastUpdate;

        private SynchronizationContextUpdater()
        {
        }

        public static SynchronizationContextUpdater Instance
        {
            get { return sInstance; }
        }

        public ISynchronizationContext SynchronizationContext
        {
            get { return mSynchronizationContext; }
        }

        /// <summary>
        /// 0 runs the posted work on every Update.
        /// </summary>
        public float UpdateRateInSeconds { get; set; }

        /// <summary>
        /// Runs the posted work once the time since the last run reaches UpdateRateInSeconds.
        /// </summary>
        public void Update(float deltaTimeInSeconds)
        {
            mTimeSinceLastUpdate += deltaTimeInSeconds;
            if (mTimeSinceLastUpdate < UpdateRateInSeconds)
            {
                return;
            }

            mTimeSinceLastUpdate = 0;
            mSynchronizationContext.Update();
        }

        /// <summary>
        /// Runs work on a pool thread; its result, or the exception it threw, is handed to onResult
        /// or onError on the main loop, through the shared context.
        /// </summary>
        public static void RunInBackground<T>(Func<T> work, Action<T> onResult, Action<Exception> onError)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                T result;
                try
                {
                    result = work();
                }
                catch (Exception exception)
                {
                    sInstance.mSynchronizationContext.Post(() => onError(exception));
                    return;
                }

                sInstance.mSynchronizationContext.Post(() => onResult(result));
            });
        }
    }
}
