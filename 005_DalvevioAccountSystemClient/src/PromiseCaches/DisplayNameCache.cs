/*
 * Caches display names as promises per identity hash, in front of a factory that fetches them from
 * the account system. A single lookup returns its own copy once the cached promise has finished.
 * Otherwise it returns a promise from the shared list cache, which the factory fills when the
 * request answers. Batch caching inserts pending placeholders for unknown hashes, fetches them in
 * one request and settles each placeholder with a name or an error. SetCacheValue overwrites an
 * entry with an already-resolved name.
 */
namespace Dalvevio.AccountSystem.Client.PromiseCaches
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.AccountSystem.Interfaces;
    using Dalvevio.AccountSystem.Interfaces.DTOs;
    using Dalvevio.Core.Compatibility;
    using Dalvevio.Core.Compatibility.Annotations;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Collections;
    using Dalvevio.Core.Compatibility.Functional;
    using Dalvevio.Core.Compatibility.Promises;

    public sealed class DisplayNameCache : IDisplayNameCache
    {
        private readonly IDisplayNameFactory mDisplayNameFactory;
        private readonly IPromiseListCache mPromiseListCache;

        public ICachingDictionary<Guid, Promise<string>> Cache { get; private set; }

        public DisplayNameCache(IDisplayNameFactory displayNameFactory, IPromiseListCache promiseCache)
        {
            mPromiseListCache = promiseCache;
            mDisplayNameFactory = displayNameFactory;
            // The dictionary is given the factory's single-hash Create, which starts one web
            // request per hash.
            Cache = new CachingDictionary<Guid, Promise<string>>(displayNameFactory.Create, new AotCompatibleComparer<Guid>());
        }

        public IPromise<string> GetDisplayName(Guid identityHash)
        {
            Promise<string> displayNamePromise = Cache.Get(identityHash);

            // While a request is pending, callers get a list-cache promise keyed by the hash
            // instead of the cached promise itself.
            if (!displayNamePromise.HasFinished)
            {
                return mPromiseListCache.CreatePromise(identityHash);
            }
            // Finished entries are copied so each caller gets its own promise carrying the same
            // value or error.
            return CopyPromise(displayNamePromise);
        }

        public void SetCacheValue(Guid identityHash, string name)
        {
            Cache[identityHash] = new Promise<string>().Set(name);
        }

        // Yes, it internally shuffles identity hashes into DisplayName promises.  
        public IPromise<DisplayNameCacheResult> CacheMultipleDisplayNames(IEnumerable<Guid> identityHashes)
        {
            // Hashes already in the cache are skipped, whether pending or finished; if none
            // remain, a result that is already resolved with two empty lists is returned.
            Guid[] unknownHashes = identityHashes.Where(hash => !Cache.ContainsKey(hash)).ToArray();
            if (unknownHashes.IsEmpty())
            {
                return new Promise<DisplayNameCacheResult>().Set(
                    new DisplayNameCacheResult
                    {
                        IdentityHashesWithErrors = new Guid[]{},
                        ResolvedIdentityHashes = new Guid[]{}
                    });
            }


            // Placeholders are added before the request starts, so a GetDisplayName call during
            // the batch finds a pending entry.
            unknownHashes.Apply(hash => Cache.Add(hash, new Promise<string>(false)));

            return mDisplayNameFactory.CreatePromises(unknownHashes)
                .ForwardTo(new Promise<DisplayNameCacheResult>(false), ProcessMultipleDisplayNameResult);
        }

        private DisplayNameCacheResult ProcessMultipleDisplayNameResult(GetMultipleDisplayNamesResult result)
        {
            var resolvedHashes = new List<Guid>();
            var erroredHashes = new List<Guid>();

            // Indexing relies on every returned hash having a placeholder from
            // CacheMultipleDisplayNames; each failure stores an AccountSystemException carrying
            // the server message.
            foreach (GetDisplayNameResult displayNameResult in result.DisplayNameResults)
            {
                if (displayNameResult.WasSuccessful())
                {
                    Cache[displayNameResult.IdentityHash].Set(displayNameResult.CurrentDisplayName);
                    resolvedHashes.Add(displayNameResult.IdentityHash);
                }
                else
                {
                    Cache[displayNameResult.IdentityHash].Set(new AccountSystemException(displayNameResult.Message));
                    erroredHashes.Add(displayNameResult.IdentityHash);
                }
            }

            return new DisplayNameCacheResult
            {
                ResolvedIdentityHashes = resolvedHashes,
                IdentityHashesWithErrors = erroredHashes
            };
        }

        /// <summary>
        /// Reads Error and Value directly, so it is called only for promises that have finished.
        /// </summary>
        private static IPromise<string> CopyPromise(Promise<string> cachedPromise)
        {
            var returnPromise = new Promise<string>(false);

            if (cachedPromise.Error == null)
            {
                returnPromise.Set(cachedPromise.Value);
            }
            else
            {
                returnPromise.Set(cachedPromise.Error);
            }
            return returnPromise;
        }
    }

    /// <summary>
    /// Reports which hashes of a batch were settled with a name and which were settled with an
    /// error.
    /// </summary>
    [DataOnlyObject]
    public sealed class DisplayNameCacheResult
    {
        public IEnumerable<Guid> ResolvedIdentityHashes { get; set; }
        public IEnumerable<Guid> IdentityHashesWithErrors { get; set; }
    }
}
