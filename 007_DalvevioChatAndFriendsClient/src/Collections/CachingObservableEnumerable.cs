/*
 * A lazily filled, observable cache over a sequence fetched by promise. The first enumeration or
 * change subscription starts one fetch. Until that promise delivers, enumeration yields the
 * initial contents. Refresh replaces the whole cache with the fetched result, and Add and Remove
 * rebuild it locally. Each of these calls goes through Update, which notifies subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Collections
{
    internal sealed class CachingObservableEnumerable<T> : ICachingObservableEnumerable<T>
    {
        private readonly Func<IPromise<IEnumerable<T>>> mSequenceRequest;
        private readonly IMyObservableCollection<T> mCache;
        private bool mEverRequestedData;

        public CachingObservableEnumerable(Func<IPromise<IEnumerable<T>>> sequence, IMyObservableCollection<T> cache)
        {
            mSequenceRequest = sequence;
            mCache = cache;
        }
        
        public IDisposable SubscribeForChanges(Action<Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<T>> handler)
        {
            InitializeIfNecessary();

            return mCache.SubscribeForChanges(handler);
        }

        public IEnumerator<T> GetEnumerator()
        {
            InitializeIfNecessary();

            return mCache.GetEnumerator();
        }

        private void InitializeIfNecessary()
        {
            // The flag is set before the fetch starts, so later enumerations never start a second
            // request; only an explicit Refresh fetches again.
            if (mEverRequestedData)
            {
                return;
            }

            mEverRequestedData = true;

            Refresh();
        }

        public void Refresh()
        {
            // This replaces the cache wholesale, so items added locally, even before the first
            // enumeration, are lost unless the server returns them too.
            mSequenceRequest().Then(p => mCache.Update(p.Value));
        }

        public void Remove(Func<T, bool> predicate)
        {
            // Keeps the items the predicate rejects. For example, removing x > 2 from [1, 3, 5]
            // leaves [1].
            mCache.Update(mCache.Where(x => !predicate(x)));
        }

        public void Add(IEnumerable<T> items)
        {
            // Union drops duplicates as judged by AotCompatibleComparer, both between old and new
            // items and within them. Cache [a, b] plus [b, c] gives [a, b, c].
            IEnumerable<T> newStuff = mCache.Union(items, new AotCompatibleComparer<T>());
            mCache.Update(newStuff);
        }

        public void Add(T item)
        {
            Add(item.AsEnumerable());
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
