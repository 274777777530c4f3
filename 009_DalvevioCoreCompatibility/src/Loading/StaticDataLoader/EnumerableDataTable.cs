/*
 * DataTable pre-filled from a sequence. Each record goes through Add, so the exact-type and
 * duplicate-id checks apply, and construction throws at the first bad record.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class EnumerableDataTable : DataTable
    {
        public EnumerableDataTable(Type type, IEnumerable<IStaticDataRecord> records) : base(type)
        {
            foreach (var record in records)
            {
                Add(record);
            }
        }
    }
}
