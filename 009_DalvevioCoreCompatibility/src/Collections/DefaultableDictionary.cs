/*
 * Wraps a private Dictionary and forwards every IDictionary member to it unchanged. The only
 * exception is the indexer getter, which falls back to one fixed value held in a field. That value
 * is set once in the constructor and cannot change afterwards.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Collections
{
    /// <summary>
    /// Dictionary whose indexer returns the default value given at construction for a missing key
    /// instead of throwing. The default value is not stored, so ContainsKey, Count and the
    /// enumeration see only the entries set explicitly; all callers of a missing key share the
    /// one default instance.
    /// </summary>
    public class DefaultableDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        /// <summary>
        /// Keys are compared by default equality. A null key makes the wrapped calls throw
        /// ArgumentNullException, and the indexer getter does too.
        /// </summary>
        private readonly IDictionary<TKey, TValue> mDictionary = new Dictionary<TKey, TValue>();
        private readonly TValue mDefaultValue;

        public DefaultableDictionary(TValue defaultValue)
        {
            mDefaultValue = defaultValue;
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                // A stored value that happens to equal the default still counts as present for
                // ContainsKey, Count and enumeration.
                return mDictionary.TryGetValue(key, out value) ? value : mDefaultValue;
            }
            // The setter adds or overwrites. Add, by contrast, throws ArgumentException on a
            // duplicate key.
            set { mDictionary[key] = value; }
        }

        public ICollection<TKey> Keys
        {
            get { return mDictionary.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return mDictionary.Values; }
        }

        public int Count
        {
            get { return mDictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(TKey key, TValue value)
        {
            mDictionary.Add(key, value);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            mDictionary.Add(item);
        }

        public bool ContainsKey(TKey key)
        {
            return mDictionary.ContainsKey(key);
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Matches only when both the key and the value are equal by default equality.
            return mDictionary.Contains(item);
        }

        public bool Remove(TKey key)
        {
            return mDictionary.Remove(key);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            return mDictionary.Remove(item);
        }

        /// <summary>
        /// Only the indexer falls back. TryGetValue on a missing key returns false and yields
        /// default(TValue), not the value given to the constructor.
        /// </summary>
        public bool TryGetValue(TKey key, out TValue value)
        {
            return mDictionary.TryGetValue(key, out value);
        }

        public void Clear()
        {
            mDictionary.Clear();
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            mDictionary.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return mDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
