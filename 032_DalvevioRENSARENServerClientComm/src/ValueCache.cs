/*
 * Memoizes a factory function per key, or per pair of keys, in dictionaries that live as long as
 * the cache object. On a miss, Get calls the factory once and stores its result. Later calls with
 * an equal key return the stored value, even a null or default one, without calling the factory
 * again. The two-parameter form nests one dictionary per first key, holding results per second
 * key. Clear empties everything, so the next Get calls the factory anew.
 */
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    /// <summary>
    /// Thread unsafe cache to store arbitrary data
    /// </summary>
    /// <typeparam name="TParam1"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public class ValueCache<TParam1, TResult>
    {
        /// <summary>
        /// Keyed with the given comparer, or with the default one when none is passed. A null key
        /// makes the dictionary lookups throw.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<TParam1, TResult> mCache;
        private readonly System.Func<TParam1, TResult> mFactory;

        public ValueCache(System.Func<TParam1, TResult> factory, System.Collections.Generic.IEqualityComparer<TParam1> equalityComparer = null)
        {
            mFactory = factory;
            equalityComparer = equalityComparer ?? System.Collections.Generic.EqualityComparer<TParam1>.Default;
            mCache = new System.Collections.Generic.Dictionary<TParam1, TResult>(equalityComparer);
        }

        public TResult Get(TParam1 param1)
        {
            TResult result;
            // If the factory throws, nothing is stored, so the next Get with that key tries the
            // factory again.
            if (!mCache.TryGetValue(param1, out result))
            {
                result = mFactory(param1);
                mCache[param1] = result;
            }
            return result;
        }

        public void Clear()
        {
            mCache.Clear();
        }
    }

    /// <summary>
    /// Thread unsafe cache to store arbitrary data
    /// </summary>
    /// <typeparam name="TParam1"></typeparam>
    /// <typeparam name="TParam2"></typeparam>
    /// <typeparam name="TResult"></typeparam>
    public class ValueCache<TParam1, TParam2, TResult>
    {
        /// <summary>
        /// Outer level keyed by param1. Each inner dictionary is created on first use for its
        /// param1 and holds the results per param2.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<TParam1, System.Collections.Generic.Dictionary<TParam2, TResult>> mCache;
        /// <summary>
        /// Kept so that every inner dictionary, created later in Get, uses the same param2
        /// comparer.
        /// </summary>
        private readonly System.Collections.Generic.IEqualityComparer<TParam2> mEqualityComparerParam2;
        private readonly System.Func<TParam1, TParam2, TResult> mFactory;

        public ValueCache(System.Func<TParam1, TParam2, TResult> factory, System.Collections.Generic.IEqualityComparer<TParam1> equalityComparerParam1 = null, System.Collections.Generic.IEqualityComparer<TParam2> equalityComparerParam2 = null)
        {
            mFactory = factory;
            equalityComparerParam1 = equalityComparerParam1 ?? System.Collections.Generic.EqualityComparer<TParam1>.Default;
            mEqualityComparerParam2 = equalityComparerParam2 ?? System.Collections.Generic.EqualityComparer<TParam2>.Default;
            mCache = new System.Collections.Generic.Dictionary<TParam1, System.Collections.Generic.Dictionary<TParam2, TResult>>(equalityComparerParam1);
        }

        public TResult Get(TParam1 param1, TParam2 param2)
        {
            // Get this param1-specific cache
            System.Collections.Generic.Dictionary<TParam2, TResult> param1LevelCache;
            if (!mCache.TryGetValue(param1, out param1LevelCache))
            {
                // Initialize new param1-level cache using the param2 equality comparer
                param1LevelCache = new System.Collections.Generic.Dictionary<TParam2, TResult>(mEqualityComparerParam2);
                // The inner dictionary is stored before the factory runs, so a factory that throws
                // leaves an empty entry for param1 but no result.
                mCache[param1] = param1LevelCache;
            }
            // Return data from param1-level cache
            TResult result;
            if (!param1LevelCache.TryGetValue(param2, out result))
            {
                result = mFactory(param1, param2);
                param1LevelCache[param2] = result;
            }
            return result;
        }

        public void Clear()
        {
            // Clearing the outer dictionary discards every inner one along with it.
            mCache.Clear();
        }
    }
}
