using System;
using System.Threading;

namespace FENREREN.Lib.Loom
{
    /// <summary>
    /// Runs work off the main thread, so saving does not stall a frame. At most MaxThreads pieces
    /// of work run at once; the rest wait for a free slot. An exception thrown by the work is
    /// logged and does not end the program.
    /// </summary>
    public static class Loom
    {
        public static int MaxThreads = 8;

        private static int sRunning;

        public static void RunAsync(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            ThreadPool.QueueUserWorkItem(RunWhenFree, action);
        }

        private static void RunWhenFree(object state)
        {
            while (Interlocked.Increment(ref sRunning) > MaxThreads)
            {
                Interlocked.Decrement(ref sRunning);
                Thread.Sleep(1);
            }
            try
            {
                ((Action)state)();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogException(e);
            }
            finally
            {
                Interlocked.Decrement(ref sRunning);
            }
        }
    }
}
