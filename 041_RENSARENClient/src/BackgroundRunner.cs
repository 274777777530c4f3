using System;
using System.Threading;

namespace RENSAREN.Client
{
    /// <summary>
    /// Runs queued calls on a worker thread while background calls are enabled, so they go on when
    /// the engine stops updating the paused game; otherwise a queued call runs at once on the
    /// caller's thread.
    /// </summary>
    public class BackgroundRunner : IBackgroundRunner
    {
        public bool EnableBackgroundCalls { get; set; }

        public void Queue(Action task)
        {
            if (EnableBackgroundCalls)
            {
                ThreadPool.QueueUserWorkItem(state => task());
            }
            else
            {
                task();
            }
        }
    }
}
