/*
 * Presents an untyped data table as a table of T by casting each record as it is read. Count and
 * lookup delegate straight to the wrapped table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{

    [Serializable]
    public class TypedDataTable<T> : IDataTable<T> where T : IStaticDataRecord
    {
        private readonly IDataTable mWrappee;

        public TypedDataTable(IDataTable wrappee)
        {
            mWrappee = wrappee;
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Select is lazy, so each element is cast only when enumeration reaches it, and an
            // element that is not a T fails at that point.
            return mWrappee.Select(untyped => (T)untyped).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T GetById(long id)
        {
            return (T)mWrappee.GetById(id);
        }

        public int Count
        {
            get { return mWrappee.Count; }
        }

        public T this[long id]
        {
            get { return GetById(id); }
        }
    }
}
