/*
 * Presents several untyped tables as one typed table of T without copying them; enumeration, Count
 * and lookups query the inner tables each time. Records are cast to T, so an inner table holding
 * another record type makes enumeration throw InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [System.Serializable]
    public class CombinedDataTable<T> : IDataTable<T> where T:class, IStaticDataRecord
    {
        private readonly IEnumerable<IDataTable> mInnerTables;

        private IEnumerable<T> AllRecords
        {
            get
            {
                return mInnerTables.SelectMany(innerTable => innerTable).Cast<T>();
            }
        }

        public CombinedDataTable(IEnumerable<IDataTable> innerTables)
        {
            mInnerTables = innerTables;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return AllRecords.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public T GetById(long id)
        {
            // Queries the inner tables in order, and FirstOrDefault stops at the first non-null
            // hit. For example, if id 5 exists in the second and third tables, the second table's
            // record is returned and the third is never asked; when no table has the id, the
            // result is null.
            var queryForResults = mInnerTables.Select(innerTable =>  innerTable.GetById(id))
                .Where(result => null != result)
                .Cast<T>();
            return queryForResults.FirstOrDefaultAotCompatible();
        }

        public int Count
        {
            // Count re-enumerates every inner table on each call, so its cost grows with the total
            // number of records.
            get { return AllRecords.Count(); }
        }

        public T this[long id]
        {
            get { return GetById(id); }
        }
    }
}
