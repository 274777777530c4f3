/*
 * Hands out increasing int ids through Interlocked.Increment, so concurrent callers never get the
 * same value. The first id is startValue + 1, so the default -1 yields 0, 1, 2 and so on.
 */
using System.Threading;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public class IDGenerator : IIDGenerator
    {
        /// <summary>
        /// The initializer is always overwritten by the constructor.
        /// </summary>
        private int mNextID = -1;

        public IDGenerator(int startValue = -1)
        {
            mNextID = startValue;
        }

        #region Implementation of IIDGenerator
    
        public int GetNextID()
        {
            return Interlocked.Increment(ref mNextID);
        }

        #endregion
    }
}
