/*
 * Keeps a list of pending string promises for each Guid, so several callers asking about the same
 * id share one answer or error. The dictionary's factory gives an empty list for an id the first
 * time Get is called. CreatePromise appends to that list, and SetValue or SetError settles every
 * promise in it.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Networking;

namespace Dalvevio.AccountSystem.Client.PromiseCaches
{
    public sealed class PromiseListCache : IPromiseListCache
    {
        public PromiseListCache()
        {
            ReturnedPromises = new CachingDictionary<Guid, IList<Promise<string>>>(o => new List<Promise<string>>(), new AotCompatibleComparer<Guid>());
        }

        public CachingDictionary<Guid, IList<Promise<string>>> ReturnedPromises { get; private set; }

        public void SetValue(Guid identityHash, string value)
        {
            // Promises stay in the list after they have been set.
            ReturnedPromises.Get(identityHash).Apply(p => p.Set(value));
        }

        public Promise<string> CreatePromise(Guid accountId)
        {
            var promise = new Promise<string>(false);
            ReturnedPromises.Get(accountId).Add(promise);
            return promise;
        }

        public void SetError(Guid identityHash, Exception exception)
        {
            ReturnedPromises.Get(identityHash).Apply(p => p.Set(exception));
        }
    }
}
