/*
 * Memoizes the results of a three- or four-argument factory, so each distinct argument combination
 * is computed once and then returned from storage. Storage is a chain of nested dictionaries, one
 * level per argument, each level keyed with its own equality comparer or the default one. Get
 * walks the levels in argument order, creating any missing inner dictionary, and calls the factory
 * only when the last level lacks the final argument. Clear drops everything, so later calls
 * recompute.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    public class ValueCache<TParam1, TParam2, TParam3, TResult>
    {
        /// <summary>
        /// Outer key is the first argument; each inner dictionary holds the entries sharing all
        /// earlier arguments, and the innermost maps the last argument to the cached result.
        /// </summary>
        private readonly Dictionary<TParam1, Dictionary<TParam2, Dictionary<TParam3, TResult>>> mCache;
        /// <summary>
        /// Kept as fields because the inner dictionaries are created lazily inside Get and need
        /// these comparers then.
        /// </summary>
        private readonly IEqualityComparer<TParam2> mEqualityComparerParam2;
        private readonly IEqualityComparer<TParam3> mEqualityComparerParam3;
        private readonly Func<TParam1, TParam2, TParam3, TResult> mFactory;

        public ValueCache(Func<TParam1, TParam2, TParam3, TResult> factory, IEqualityComparer<TParam1> equalityComparerParam1 = null, IEqualityComparer<TParam2> equalityComparerParam2 = null, IEqualityComparer<TParam3> equalityComparerParam3 = null)
        {
            mFactory = factory;

            // The first comparer stays local because it is only needed once, for the top
            // dictionary built below.
            equalityComparerParam1 = equalityComparerParam1 ?? EqualityComparer<TParam1>.Default;
            mEqualityComparerParam2 = equalityComparerParam2 ?? EqualityComparer<TParam2>.Default;
            mEqualityComparerParam3 = equalityComparerParam3 ?? EqualityComparer<TParam3>.Default;

            mCache = new Dictionary<TParam1, Dictionary<TParam2, Dictionary<TParam3, TResult>>>(equalityComparerParam1);
        }

        public TResult Get(TParam1 param1, TParam2 param2, TParam3 param3)
        {
            Dictionary<TParam2, Dictionary<TParam3, TResult>> level1;
            // A missing first argument gets an empty second-level dictionary; a null key makes the
            // dictionary lookup throw ArgumentNullException.
            if (!mCache.TryGetValue(param1, out level1))
            {
                level1 = new Dictionary<TParam2, Dictionary<TParam3, TResult>>(mEqualityComparerParam2);
                mCache[param1] = level1;
            }

            Dictionary<TParam3, TResult> level2;
            if (!level1.TryGetValue(param2, out level2))
            {
                level2 = new Dictionary<TParam3, TResult>(mEqualityComparerParam3);
                level1[param2] = level2;
            }

            TResult result;
            if (!level2.TryGetValue(param3, out result))
            {
                // On a miss the factory runs and its result is stored, so a second Get(1, "a", x)
                // returns that stored value without calling it again; if the factory throws,
                // nothing is stored at this level but the inner dictionaries created above remain,
                // and the next call retries.
                result = mFactory(param1, param2, param3);
                level2[param3] = result;
            }

            return result;
        }

        /// <summary>
        /// Removing the top-level entries discards every inner dictionary and result at once.
        /// </summary>
        public void Clear()
        {
            mCache.Clear();
        }
    }

    /// <summary>
    /// Same scheme as the three-argument cache with one extra dictionary level for the fourth
    /// argument.
    /// </summary>
    public class ValueCache<TParam1, TParam2, TParam3, TParam4, TResult>
    {
        private readonly Dictionary<TParam1, Dictionary<TParam2, Dictionary<TParam3, Dictionary<TParam4, TResult>>>> mCache;
        private readonly IEqualityComparer<TParam2> mEqualityComparerParam2;
        private readonly IEqualityComparer<TParam3> mEqualityComparerParam3;
        private readonly IEqualityComparer<TParam4> mEqualityComparerParam4;
        private readonly Func<TParam1, TParam2, TParam3, TParam4, TResult> mFactory;

        public ValueCache(Func<TParam1, TParam2, TParam3, TParam4, TResult> factory, IEqualityComparer<TParam1> equalityComparerParam1 = null, IEqualityComparer<TParam2> equalityComparerParam2 = null, IEqualityComparer<TParam3> equalityComparerParam3 = null, IEqualityComparer<TParam4> equalityComparerParam4 = null)
        {
            mFactory = factory;

            equalityComparerParam1 = equalityComparerParam1 ?? EqualityComparer<TParam1>.Default;
            mEqualityComparerParam2 = equalityComparerParam2 ?? EqualityComparer<TParam2>.Default;
            mEqualityComparerParam3 = equalityComparerParam3 ?? EqualityComparer<TParam3>.Default;
            mEqualityComparerParam4 = equalityComparerParam4 ?? EqualityComparer<TParam4>.Default;

            mCache = new Dictionary<TParam1, Dictionary<TParam2, Dictionary<TParam3, Dictionary<TParam4, TResult>>>>(equalityComparerParam1);
        }

        public TResult Get(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4)
        {
            Dictionary<TParam2, Dictionary<TParam3, Dictionary<TParam4, TResult>>> level1;
            if (!mCache.TryGetValue(param1, out level1))
            {
                level1 = new Dictionary<TParam2, Dictionary<TParam3, Dictionary<TParam4, TResult>>>(mEqualityComparerParam2);
                mCache[param1] = level1;
            }

            Dictionary<TParam3, Dictionary<TParam4, TResult>> level2;
            if (!level1.TryGetValue(param2, out level2))
            {
                level2 = new Dictionary<TParam3, Dictionary<TParam4, TResult>>(mEqualityComparerParam3);
                level1[param2] = level2;
            }

            // The third level is created on demand just like the two above it, keyed with the
            // fourth argument's comparer.
            Dictionary<TParam4, TResult> level3;
            if (!level2.TryGetValue(param3, out level3))
            {
                level3 = new Dictionary<TParam4, TResult>(mEqualityComparerParam4);
                level2[param3] = level3;
            }

            TResult result;
            // A stored default or null result counts as a hit, because TryGetValue reports the key
            // present, so the factory is not rerun for it.
            if (!level3.TryGetValue(param4, out result))
            {
                result = mFactory(param1, param2, param3, param4);
                level3[param4] = result;
            }

            return result;
        }

        /// <summary>
        /// Empties the whole cache; later calls rebuild the levels and call the factory again.
        /// </summary>
        public void Clear()
        {
            mCache.Clear();
        }
    }
}
