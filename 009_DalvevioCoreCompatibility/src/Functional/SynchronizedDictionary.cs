/*
 * A dictionary that wraps an internal Dictionary and ties each value's Project property to the key
 * under which it is stored. Only the setter of the explicit IDictionary indexer writes Project.
 * Add, the KeyValuePair Add and every other member forward to the inner dictionary unchanged. The
 * public indexer can only read, so code that assigns through the indexer must hold the object as
 * IDictionary<TKey, TValue>.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    [Obsolete("Used by DevBoost only")]
    public class SynchronizedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
        where TValue : ISynchronizedValue<TKey>
    {
        /// <summary>
        /// The inner dictionary is created by the constructor and is never exposed except through
        /// Keys, Values and the enumerator.
        /// </summary>
        private readonly IDictionary<TKey, TValue> mInternalDictionary;

        public SynchronizedDictionary()
        {
            mInternalDictionary = new Dictionary<TKey, TValue>();
        }

        public bool ContainsKey(TKey key)
        {
            return mInternalDictionary.ContainsKey(key);
        }

        public void Add(TKey key, TValue value)
        {
            mInternalDictionary.Add(key, value);
        }

        public bool Remove(TKey key)
        {
            return mInternalDictionary.Remove(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return mInternalDictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IDictionary&lt;TKey, TValue&gt; reference. It is the only write path that keeps Project
        /// in step with the key.
        /// </summary>
        TValue IDictionary<TKey, TValue>.this[TKey key]
        {
            get
            {
                return mInternalDictionary[key];
            }
            set
            {
                mInternalDictionary[key] = value;
                // The value is stored first and then told its key, so after the assignment the
                // value's Project equals the key it sits under.
                value.Project = key;
            }
        }

        /// <summary>
        /// The public indexer is read-only and forwards to the inner Dictionary, which throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                return mInternalDictionary[key];
            }
        }

        public ICollection<TKey> Keys
        {
            get
            {
                return mInternalDictionary.Keys;
            }
        }

        public ICollection<TValue> Values
        {
            get
            {
                return mInternalDictionary.Values;
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return mInternalDictionary.GetEnumerator();
        }
     
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The pair is added as given, and the value's Project is not touched.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            mInternalDictionary.Add(item);
        }

        public void Clear()
        {
            mInternalDictionary.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return mInternalDictionary.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            mInternalDictionary.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return mInternalDictionary.Remove(item);
        }

        public int Count
        {
            get
            {
                return mInternalDictionary.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return mInternalDictionary.IsReadOnly;
            }
        }
    }
}
