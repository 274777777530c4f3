/*
 * List of disposable items capped at a capacity. Add appends the item, then disposes and drops
 * items from the front until the count fits the cap, so the newest items are kept. Remove and
 * RemoveAt dispose the item they take out. Clear, Insert and the indexer setter neither dispose
 * anything nor enforce the cap. AddedLines counts every Add, including items that were later
 * evicted.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public class FixedSizeList<T> : IList<T> where T : IDisposable
    {
        private readonly int mCapacity = 100;
        private readonly List<T> mInternalList;

        public int AddedLines { get; private set; }

        public FixedSizeList(int capacity)
        {
            // Field initializers run before the constructor body, so this preallocates for 100
            // entries; the given capacity is assigned only on the next line.
            mInternalList = new List<T>(mCapacity);
            this.mCapacity = capacity;
        }

        public void Add(T value)
        {
            mInternalList.Add(value);
            AddedLines++;

            // With capacity 2 holding A and B, adding C gives A,B,C, after which A is disposed and
            // removed, leaving B,C. With capacity 0, each item is disposed right after it is
            // added.
            while (mInternalList.Count > mCapacity)
            {
                RemoveAt(0);
            }
        }

        public void Clear()
        {
            mInternalList.Clear();
        }

        public bool Contains(T item)
        {
            return mInternalList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            mInternalList.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            // The item is disposed before removal, even when it is not in the list and the method
            // returns false.
            item.Dispose();
            return mInternalList.Remove(item);
        }

        public void RemoveAt(int index)
        {
            mInternalList[index].Dispose();
            mInternalList.RemoveAt(index);
        }

        public int Count
        {
            get { return mInternalList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return mInternalList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return mInternalList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            mInternalList.Insert(index, item);
        }

        public T this[int index]
        {
            get { return mInternalList[index]; }
            set { mInternalList[index] = value; }
        }
    }
}
