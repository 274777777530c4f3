/*
 * Key-value map that Unity can serialize, storing keys and values in two lists matched by
 * position. Lookups scan the key list with IndexOf, so each access is linear in Count, and
 * enumeration pairs each key with the value at the same index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 420

namespace RENSAREN.UnityCommons.Utilities
{
    [Serializable]
    public class UDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        #region auto implemented properties

        [SerializeField]
        private List<TKey> mKeys = new List<TKey>();
        
        [SerializeField]
        private List<TValue> mValues = new List<TValue>();
        #endregion

        #region derived public properties

        public TValue this[TKey key]
        {
            get
            {
                // Keys ["a", "b"] with values [1, 2] give 2 for "b"; a missing key throws
                // ArgumentOutOfRangeException rather than KeyNotFoundException.
                var index = mKeys.IndexOf(key);
                if (index < 0 || index >= mValues.Count)
                {
                    throw new ArgumentOutOfRangeException();
                }
                return mValues[index];
            }
            set
            {
                var index = mKeys.IndexOf(key);
                if (index < 0 || index >= mValues.Count)
                {
                    // Setting a missing key appends it to both lists, so the setter also works as
                    // an insert.
                    mKeys.Add(key);
                    mValues.Add(value);
                }
                else
                {
                    mValues[index] = value;
                }
            }
        }

        public int Count
        {
            get { return mKeys.Count; }
        }
        #endregion

        #region interface implementations

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return mKeys.Select((key, i) => new KeyValuePair<TKey, TValue>(key, mValues[i])).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        #region derived public methods

        public bool ContainsKey(TKey key)
        {
            return mKeys.IndexOf(key) != -1;
        }

        public void Add(TKey key, TValue value)
        {
            // Unlike the indexer setter, Add refuses an existing key with ArgumentException.
            if (ContainsKey(key))
            {
                throw new ArgumentException();
            }

            mKeys.Add(key);
            mValues.Add(value);
        }
        #endregion
    }
}
