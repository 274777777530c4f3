/*
 * A read-only data table that holds exactly one record. Enumeration yields that record once, Count
 * is fixed at 1, and a lookup by ID returns the record only when the ID matches.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [Serializable]
    public class SingletonDataTable<T> : IDataTable<T> where T : class, IStaticDataRecord
    {
        private readonly T mSingleElement;

        private IEnumerable<T> Elements
        {
            // An iterator, so each GetEnumerator call starts a fresh one-element sequence.
            get { yield return mSingleElement; }
        }

        public SingletonDataTable(T singleElement)
        {
            mSingleElement = singleElement;
        }

        #region IDataTable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        public IEnumerator<T> GetEnumerator()
        {
            return Elements.GetEnumerator();
        }

        public int Count
        {
            get { return 1; }
        }

        public T this[long id]
        {
            get { return GetById(id); }
        }

        public T GetById(long id)
        {
            // Any other ID gives null; for example, an element with ID 5 looked up by ID 6 returns
            // null.
            return (id == mSingleElement.Id) ? mSingleElement : default(T);
        }
        #endregion
    }
}
