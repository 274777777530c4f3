/*
 * Decorates another ICatalogueService with in-memory caches. The catalogue list and the
 * per-catalogue entries are kept for the lifetime of the instance, while rotations are kept until
 * their next switch time passes. Each public call returns a new promise, set at once on a cache
 * hit or after the wrapped service answers on a miss. Errors are forwarded to that promise without
 * being cached, so a later call asks the wrapped service again.
 */
using System;
using System.Collections.Generic;

using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Shop.Shared.DataTransferObjects;


namespace Dalvevio.Shop.Clients.Game
{
    public class CachingCatalogueService : ICatalogueService
    {
        /// <summary>
        /// Stays null until a non-null catalogue list arrives; a null result leaves it unset, so
        /// the next read fetches again.
        /// </summary>
        private IEnumerable<CatalogueDescriptionDto> mCatalogues;
        /// <summary>
        /// Keyed by catalogue id and testing group; entries are never removed or refreshed.
        /// </summary>
        private readonly IDictionary<string, IEnumerable<CatalogueEntryDto>> mCatalogueEntries;

        private readonly ICatalogueService mCatalogueService;
        private readonly RotationCache mRotationCache;

        public CachingCatalogueService(ICatalogueService catalogueService, ITimeProvider timeProvider)
        {
            mCatalogueService = catalogueService;
            mCatalogueEntries = new Dictionary<string, IEnumerable<CatalogueEntryDto>>();
            mRotationCache = new RotationCache(timeProvider);
        }

        public IPromise<IEnumerable<CatalogueDescriptionDto>> Catalogues
        {
            get 
            {
                var promise = new Promise<IEnumerable<CatalogueDescriptionDto>>();

                if (mCatalogues == null)
                {
                    mCatalogueService.Catalogues
                        .Then(p =>
                            {
                                // Re-checked because two reads made before the first answer both
                                // fetch. The first list to arrive is kept, and later callers
                                // receive that same list.
                                if (mCatalogues == null)
                                {
                                    mCatalogues = p.Value;
                                }

                                promise.Set(mCatalogues);
                            })
                        .OnError(p => promise.Set(p.Error));
                }
                else
                {
                    promise.Set(mCatalogues);
                }

                return promise;
            }
        }

        public IPromise<IEnumerable<CatalogueEntryDto>> GetItemsFrom(
            CatalogueDescriptionDto catalogue, 
            string testingGroupIdentifier = null)
        {
            var promise = new Promise<IEnumerable<CatalogueEntryDto>>();

            // For catalogue id "7" and testing group "A", the key is "7_A".
            var key = string.Format("{0}_{1}", catalogue.Id, testingGroupIdentifier);

            if (!mCatalogueEntries.ContainsKey(key))
            {
                mCatalogueService.GetItemsFrom(catalogue, testingGroupIdentifier)
                    .Then(p =>
                            {
                                // With overlapping requests for the same key, Add would throw
                                // ArgumentException on the second answer. This check keeps the
                                // first stored value instead.
                                if (!mCatalogueEntries.ContainsKey(key))
                                {
                                    mCatalogueEntries.Add(key, p.Value);
                                }

                                promise.Set(mCatalogueEntries[key]);
                            })
                    .OnError(p => promise.Set(p.Error));
            }
            else
            {
                promise.Set(mCatalogueEntries[key]);
            }

            return promise;
        }

        public IPromise<RotationInformationDto> GetRotationFor(string gameIdentifier, string rotationIdentifier, string playerIdentifier)
        {
            // Wrapped in a delegate so that the wrapped service is called only on a cache miss.
            Func<IPromise<RotationInformationDto>> getCachedOrWebRotationPromise = 
                () => mCatalogueService.GetRotationFor(gameIdentifier, rotationIdentifier, playerIdentifier);

            return GetCachedOrRetrieveNewRotation(
                gameIdentifier, 
                rotationIdentifier, 
                playerIdentifier, 
                getCachedOrWebRotationPromise);
        }


        public IPromise<RotationInformationDto> GetRotationFor(
            string gameIdentifier, 
            string rotationIdentifier, 
            string playerIdentifier, 
            IEnumerable<string> excludedItems, 
            int maximumItems)
        {
            // The cache key ignores excludedItems and maximumItems. A stored rotation from either
            // overload is therefore returned by both while it is still valid.
            Func<IPromise<RotationInformationDto>> getCachedOrWebRotationPromise =
                () => mCatalogueService.GetRotationFor(gameIdentifier, rotationIdentifier, playerIdentifier, excludedItems, maximumItems);

            return GetCachedOrRetrieveNewRotation(
                gameIdentifier,
                rotationIdentifier,
                playerIdentifier,
                getCachedOrWebRotationPromise);
        }

        private IPromise<RotationInformationDto> GetCachedOrRetrieveNewRotation(
            string gameIdentifier,
            string rotationIdentifier,
            string playerIdentifier,
            Func<IPromise<RotationInformationDto>> webPromiseFunc)
        {
            var key = RotationCache.Key(gameIdentifier, rotationIdentifier, playerIdentifier);

            var promise = new Promise<RotationInformationDto>();

            if (!TrySetRotationFromCache(key, promise))
            {
                RetrieveAndStoreRotation(webPromiseFunc(), promise, key);
            }

            return promise;
        }

        /// <summary>
        /// Returns true only when a valid rotation was found and the promise has already been set
        /// with it.
        /// </summary>
        private bool TrySetRotationFromCache(string key, Promise<RotationInformationDto> promise)
        {
            var cachedValue = mRotationCache.GetValidStoredRotation(key);

            if(cachedValue != null)
            {
                promise.Set(cachedValue);
                return true;
            }

            return false;
        }

        private void RetrieveAndStoreRotation(IPromise<RotationInformationDto> webPromise, Promise<RotationInformationDto> promise, string key)
        {
            webPromise.ForwardTo(promise,
                result =>
                {
                    // Another request for the same key may have stored a still-valid rotation
                    // while this one was pending. Returning that rotation gives all callers the
                    // same object and leaves the stored entry in place.
                    var cachedValue = mRotationCache.GetValidStoredRotation(key);
                    if (cachedValue != null) { return cachedValue; }

                    mRotationCache.Store(key, result);
                    
                    return result;
                });
        }
    }


    /// <summary>
    /// Holds rotations by key and reports them as valid until their TimeStampOfNextSwitch passes.
    /// Expired entries stay in the dictionary until Store overwrites them.
    /// </summary>
    internal class RotationCache
    {
        private readonly ITimeProvider mTimeProvider;
        private readonly IDictionary<string, RotationInformationDto> mCache = new Dictionary<string, RotationInformationDto>();

        public RotationCache(ITimeProvider timeProvider)
        {
            mTimeProvider = timeProvider;
        }

        public static string Key(string gameIdentifier, string rotationIdentifier, string playerIdentifier)
        {
            // For ("g", "daily", "p1"), this gives "g_daily_p1".
            return string.Format("{0}_{1}_{2}", gameIdentifier, rotationIdentifier, playerIdentifier);
        }

        public void Store(string key, RotationInformationDto rotationInformation)
        {
            mCache[key] = rotationInformation;    
        }

        public RotationInformationDto GetValidStoredRotation(string key)
        {
            RotationInformationDto information;

            if (mCache.TryGetValue(key, out information))
            {
                // An entry is returned while its switch time is at or after now. One second before
                // the switch it is returned; one second after, it yields null.
                return information.TimeStampOfNextSwitch < mTimeProvider.UtcNow ? null : information;
            }

            return null;
        }
    }
}
