/*
 * Offers three ways to run queued callbacks: one background thread that runs them one at a time in
 * queue order, the shared thread pool with no ordering between actions, or at once on the calling
 * thread.
 */
using System;
using System.Threading;

namespace Dalvevio.Core.Compatibility.Promises
{
    public interface IPromiseScheduler
    {
        void QueueAction(Action action);
    }

    public class SequentialPromiseScheduler : IPromiseScheduler
    {
        private readonly Thread mThread;
        private readonly BlockingQueue<Action> mQueue = new BlockingQueue<Action>();

        public SequentialPromiseScheduler()
        {
            // Each instance starts its own background thread, which does not keep the process
            // alive and runs until the process ends.
            mThread = new Thread(OnStart);
            mThread.IsBackground = true;
            mThread.Start();
        }

        private void OnStart()
        {
            // The loop never exits; an exception thrown by an action is caught so later actions
            // still run.
            while (true)
            {
                var action = mQueue.Dequeue();
                try
                {
                    action();
                }
                catch (Exception)
                {
                }
            }
        }

        public void QueueAction(Action action)
        {
            mQueue.Enqueue(action);
        }
    }

    public class ThreadPoolPromiseScheduler : IPromiseScheduler
    {
        public void QueueAction(Action action)
        {
            ThreadPool.QueueUserWorkItem(s => action());
        }
    }

    public class CurrentThreadPromiseScheduler : IPromiseScheduler
    {
        public void QueueAction(Action action)
        {
            // Runs before QueueAction returns, so any exception reaches the caller.
            action();
        }
    }
}
