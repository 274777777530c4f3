/*
 * Holds records of exactly one type, keyed by Id. Add rejects any other type with
 * ArgumentException, and a duplicate Id makes Dictionary.Add throw. Lookups return null for
 * unknown ids instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.AoT;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [Serializable]
    public class DataTable : IDataTable
    {
        private readonly Type mType;
        private readonly Dictionary<long, IStaticDataRecord> mRecords = new Dictionary<long, IStaticDataRecord>(new AotCompatibleComparer<long>());

        public DataTable(Type type)
        {
            mType = type;
        }

        private void CheckType(Type type)
        {
            // Type.Equals is an exact match, so a record of a subclass of mType is rejected too.
            if (!type.Equals(mType))
            {
                throw new ArgumentException();
            }
        }

        public void Add(IStaticDataRecord record)
        {
            CheckType(record.GetType());
            mRecords.Add(record.Id, record);
        }

        public IStaticDataRecord GetById(long id)
        {
            IStaticDataRecord result;
            // TryGetValue leaves result null when the id is missing, and that null is what GetById
            // and the indexer return.
            mRecords.TryGetValue(id, out result);
            return result;
        }

        public IStaticDataRecord this[long id]
        {
            get { return GetById(id); }
        }

        public int Count
        {
            get { return mRecords.Count; }
        }

        public IEnumerator<IStaticDataRecord> GetEnumerator()
        {
            // Values come out in the Dictionary's own order, which is not guaranteed to be
            // insertion order.
            return mRecords.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
