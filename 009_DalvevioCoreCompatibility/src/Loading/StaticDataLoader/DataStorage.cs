/*
 * Keeps one DataTable per concrete record type, created on the first Add of that type. It acts as
 * both the write side filled during loading and the read side that typed wrappers receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public class DataStorage : IDataStorage, IDataAccess
    {
        private readonly Dictionary<Type, DataTable> mTables = new Dictionary<Type, DataTable>();

        public IDataTable GetTable(Type type)
        {
            // Throws KeyNotFoundException for a type that never had a record added, rather than
            // returning an empty table; Get behaves the same.
            return mTables[type];
        }

        public IEnumerator<KeyValuePair<Type, IDataTable>> GetEnumerator()
        {
            return mTables.Select(kvp => new KeyValuePair<Type, IDataTable>(kvp.Key, kvp.Value)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(IStaticDataRecord record)
        {
            // Keyed by runtime type, so a record of a derived class goes into its own table, not
            // its base class's table.
            var type = record.GetType();
            if (!mTables.ContainsKey(type))
            {
                mTables.Add(type, new DataTable(type));
            }
            mTables[type].Add(record);
        }

        public IStaticDataRecord Get(Type type, long id)
        {
            return mTables[type].GetById(id);
        }
    }
}
