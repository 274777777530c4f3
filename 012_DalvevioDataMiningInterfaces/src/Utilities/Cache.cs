namespace Dalvevio.DataMining.Interfaces.Utilities
{
    using System;
    using System.Collections.Generic;

    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Diagnostic;

    /// <summary>
    /// Bounded FIFO buffer with a two-phase read: Get marks a batch, then Commit removes it or
    /// Rollback keeps it.
    /// </summary>
    internal sealed class Cache<T>
    {
        /// <summary>
        /// Bookmark holds the index of the last item taken by an open Get, or this value when no
        /// Get is pending.
        /// </summary>
        private const int NOT_SET = -1;

        #region Properties

        internal ILogger Logger { get; private set; }
        internal List<T> Buffer { get; private set; }
        internal int Bookmark { get; private set; }

        internal int Count { get { return Buffer.Count; } }

        public int SizeLimit { get; private set; }

        #endregion Properties

        private readonly object mSynch = new object();

        #region Constructor

        public Cache(int sizeLimit, ILogger logger)
        {
            SizeLimit = sizeLimit;
            Logger = logger;
            Buffer = new List<T>();
            Bookmark = NOT_SET;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Puts item to the cache.
        /// </summary>
        /// <param name="item">item to put</param>
        /// <remarks>adds one and removes one if the cache is full.</remarks>
        public void Put(T item)
        {
            lock (mSynch)
            {
                Buffer.Add(item);
                // On overflow the oldest item is dropped, which shifts every index left by one.
                if (Buffer.Count > SizeLimit)
                {
                    Logger.Warning("Cache overflow");
                    Buffer.RemoveAt(0);
                    if (Bookmark != NOT_SET)
                    {
                        // Keeps the bookmark on the same item after the shift; if the dropped item
                        // was the only one taken, it falls to NOT_SET and Commit removes nothing.
                        Bookmark -= 1;
                    }
                }
            }
        }

        /// <summary>
        /// Gets as much as possible from the cache.
        /// </summary>
        /// <returns>All cache's items</returns>
        public List<T> Get()
        {
            // Int32.MaxValue takes the whole buffer, since Math.Min then picks the buffer count.
            return Get(Int32.MaxValue);
        }

        /// <summary>
        /// Gets as much as possible from the cache but not more than <paramref name="batchLimit"/>.
        /// </summary>
        /// <param name="batchLimit">upper limit of how many item get is ready to contain</param>
        /// <returns>All cache's items upper limited by <paramref name="batchLimit"/></returns>
        /// <exception cref="InvalidOperationException">you cannot invoke Get before you commit or rollback the previous Get</exception>
        public List<T> Get(int batchLimit)
        {
            lock (mSynch)
            {
                if (Bookmark != NOT_SET)
                {
                    throw new InvalidOperationException("You should Commit() or Rollback() to end the previous Get(), before calling Get() again");
                }
                // Example: 5 items, batchLimit 3 takes items 0..2 and sets Bookmark to 2; an empty
                // buffer gives an empty list and Bookmark -1.
                var sizeToTake = Math.Min(Buffer.Count, batchLimit);
                var result = Buffer.GetRange(0, sizeToTake);
                Bookmark = sizeToTake - 1;
                return result;
            }
        }

        /// <summary>
        /// Rolls the get operation back.
        /// </summary>
        /// <remarks>Does not removes anything from the cache.</remarks>
        public void Rollback()
        {
            lock (mSynch)
            {
                Bookmark = NOT_SET;
            }
        }

        /// <summary>
        /// Commits the get operation, removing the items have taken by get operation.
        /// </summary>
        public void Commit()
        {
            lock (mSynch)
            {
                // Removes Bookmark + 1 items from the front, e.g. Bookmark 2 removes 3; items
                // added during the send stay behind them.
                Buffer.RemoveRange(0, Bookmark + 1);
                Bookmark = NOT_SET;
            }
        }

        /// <summary>
        /// Determines whether the cache is empty.
        /// </summary>
        public bool IsEmpty()
        {
            bool result;
            lock (mSynch)
            {
                result = Buffer.Count == 0;
            }
            return result;
        }

        #endregion
    }
}
