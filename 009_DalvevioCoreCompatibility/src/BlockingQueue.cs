/*
 * A thread-safe FIFO queue whose Dequeue blocks until an item exists; each Enqueue adds under the
 * lock and then releases the semaphore once, so its count tracks queued items.
 */
using System.Collections.Generic;
using System.Threading;

namespace Dalvevio.Core.Compatibility
{
    internal class BlockingQueue<T>
    {
        private readonly Queue<T> mQueue = new Queue<T>();
        private readonly Semaphore mGate = new Semaphore(0, int.MaxValue);

        public void Enqueue(T item)
        {
            lock (mQueue)
            {
                mQueue.Enqueue(item);
            }
            mGate.Release();
        }

        public T Dequeue()
        {
            mGate.WaitOne();
            lock (mQueue)
            {
                return mQueue.Dequeue();
            }
        }
    }
}
