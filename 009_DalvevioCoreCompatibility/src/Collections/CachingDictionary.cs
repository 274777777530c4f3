using System;
using System.Collections.Generic;

namespace Dalvevio.Core.Compatibility.Collections
{
    /// <summary>
    /// Dictionary whose Get creates a missing entry with the factory given at construction. All
    /// other members are those of Dictionary: the indexer still throws on a missing key, and Add
    /// still throws on a present one. No locking is done.
    /// </summary>
    public class CachingDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ICachingDictionary<TKey, TValue>
    {
        private readonly Func<TKey, TValue> mFactory;

        public CachingDictionary(Func<TKey, TValue> factory)
        {
            if (factory == null) throw new ArgumentNullException("factory");
            mFactory = factory;
        }

        public CachingDictionary(Func<TKey, TValue> factory, IEqualityComparer<TKey> comparer)
            : base(comparer)
        {
            if (factory == null) throw new ArgumentNullException("factory");
            mFactory = factory;
        }

        public TValue Get(TKey key)
        {
            TValue value;
            if (!TryGetValue(key, out value))
            {
                // Created once per key; a factory that throws leaves the key absent.
                value = mFactory(key);
                Add(key, value);
            }
            return value;
        }
    }
}
