/*
 * Memoizes reachability queries per entity in front of an IReachableRangesCalculator. Each of the
 * three query kinds has its own two-level cache, keyed first by entity and then by the query
 * argument. A miss calls through to the wrapped calculator and stores its answer. Nothing expires
 * on its own, so callers must call Invalidate, for one entity or for all, whenever something that
 * feeds the wrapped calculator changes; otherwise stale ranges keep being returned. Null inputs
 * return fixed empty values and are never cached.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class CachedReachabilityCalculator : ICachedReachabilityCalculator
    {
        #region Fields

        private readonly EntityValueCache<NodeList, ILocomotionParameters> mReachabilityEntityValueCache;
        private readonly EntityValueCache<ICellPositionSet, float> mReachableCellsEntityValueCache;
        private readonly IReachableRangesCalculator mReachableRangesCalculator;
        private readonly EntityValueCache<ReachableRanges, ILocomotionParameters> mReachableRangesEntityValueCache;

        #endregion Fields

        #region Constructors

        public CachedReachabilityCalculator(IReachableRangesCalculator reachableRangesCalculator)
        {
            mReachableRangesCalculator = reachableRangesCalculator;

            // Each default is what Retrieve returns for a null entity or null argument, so callers
            // get an empty result rather than null.
            mReachableRangesEntityValueCache = new EntityValueCache<ReachableRanges, ILocomotionParameters>(
                mReachableRangesCalculator.GetReachableRanges,
                ReachableRanges.Empty);
            mReachabilityEntityValueCache = new EntityValueCache<NodeList, ILocomotionParameters>(
                mReachableRangesCalculator.GetReachabilty,
                NodeList.Empty);
            // The cost limit is a float, so it can never be null and only a null entity takes the
            // default path. Each distinct float value gets its own entry, so 4f and 4.0001f are
            // computed and stored separately.
            mReachableCellsEntityValueCache = new EntityValueCache<ICellPositionSet, float>((entity, maxCost) =>
                                                                                                mReachableRangesCalculator
                                                                                                    .GetRangeWithCostLimit(
                                                                                                        entity,
                                                                                                        maxCost),
                                                                                            CellPositionSet.Empty);
        }

        #endregion Constructors

        #region Properties

        public IReachablePositionsCalculator ReachablePositionsCalculator
        {
            get { return mReachableRangesCalculator.ReachablePositionsCalculator; }
        }

        #endregion Properties

        #region Methods

        public void Invalidate()
        {
            mReachabilityEntityValueCache.Invalidate();
            mReachableRangesEntityValueCache.Invalidate();
            mReachableCellsEntityValueCache.Invalidate();
        }

        /// <summary>
        /// Drops every cached entry for this entity in all three caches, whatever parameters or
        /// cost limit they were stored under; other entities keep theirs.
        /// </summary>
        public void Invalidate(Entity entity)
        {
            mReachableRangesEntityValueCache.Invalidate(entity);
            mReachabilityEntityValueCache.Invalidate(entity);
            mReachableCellsEntityValueCache.Invalidate(entity);
        }

        public ReachableRanges GetReachableRanges(Entity entity, ILocomotionParameters parameters)
        {
            return mReachableRangesEntityValueCache.Retrieve(entity, parameters);
        }

        public ICellPositionSet GetRangeWithCostLimit(Entity entity, float maxCost)
        {
            return mReachableCellsEntityValueCache.Retrieve(entity, maxCost);
        }

        public NodeList GetReachabilty(Entity entity, ILocomotionParameters parameters)
        {
            return mReachabilityEntityValueCache.Retrieve(entity, parameters);
        }

        #endregion Methods

        #region Classes, Enumerations and Delegates

        /// <summary>
        /// Two-level memo table: the outer dictionary maps an entity to an inner dictionary from
        /// query argument to computed value. Keys are matched by the dictionaries' default
        /// equality, so two parameter objects share an entry only when their Equals says so.
        /// </summary>
        private class EntityValueCache<TValue, TKey>
        {
            #region Fields

            private readonly Func<Entity, TKey, TValue> mCreateItemForCache;
            private readonly TValue mDefaultValue;

            private readonly Dictionary<Entity, Dictionary<TKey, TValue>> mCache =
                new Dictionary<Entity, Dictionary<TKey, TValue>>();

            #endregion Fields

            #region Constructors

            public EntityValueCache(Func<Entity, TKey, TValue> createItemForCache, TValue defaultValue = default(TValue))
            {
                mCreateItemForCache = createItemForCache;
                mDefaultValue = defaultValue;
            }

            #endregion Constructors

            #region Methods

            public void Invalidate(Entity key)
            {
                if (mCache.ContainsKey(key))
                {
                    mCache.Remove(key);
                }
            }

            public TValue Retrieve(Entity key, TKey parameters)
            {
                if (key == null || parameters == null)
                {
                    return mDefaultValue; // do not fill the cache with null keys
                }

                Dictionary<TKey, TValue> cachedData;
                // The inner dictionary is created and stored before the factory runs. If the
                // factory throws, the entity keeps an empty inner dictionary, and the same call is
                // retried next time instead of the failure being cached.
                if (!mCache.TryGetValue(key, out cachedData))
                {
                    cachedData = new Dictionary<TKey, TValue>();
                    mCache[key] = cachedData;
                }

                TValue value;
                if (!cachedData.TryGetValue(parameters, out value))
                {
                    // Computed once per entity and argument pair. Later calls with an equal
                    // argument return this stored value until an Invalidate removes it.
                    value = mCreateItemForCache(key, parameters);
                    cachedData[parameters] = value;
                }

                return value;
            }

            /// <summary>
            /// Clears all entities at once; their inner dictionaries go with them and are rebuilt
            /// lazily by Retrieve.
            /// </summary>
            public void Invalidate()
            {
                mCache.Clear();
            }

            #endregion Methods
        }

        #endregion Classes, Enumerations and Delegates
    }
}
