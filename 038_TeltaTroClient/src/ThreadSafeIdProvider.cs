/*
 * Hands out 1, 2, 3 and so on; Interlocked makes each increment atomic.
 */
using System.Threading;

namespace TeltaTro.Client
{
    internal class ThreadSafeIdProvider : IIdProvider
    {
        private int mLastId;

        public int GetId()
        {
            return Interlocked.Increment(ref mLastId);
        }
    }
}
