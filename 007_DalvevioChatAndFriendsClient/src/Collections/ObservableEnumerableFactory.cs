using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Collections
{
    internal sealed class ObservableEnumerableFactory : IObservableEnumerableFactory
    {
        public ICachingObservableEnumerable<T> CreateCaching<T>(IEnumerable<T> initial, Func<IPromise<IEnumerable<T>>> sequence)
        {
            // Copies the initial items into a new list so the caller's sequence is never shared.
            // Each cache gets its own change action, so subscribers are scoped per cache.
            var cache = new MyObservableCollection<T>(new List<T>(initial), new AotCompatibleAction<Dalvevio.Core.Compatibility.Collections.IObservableEnumerable<T>>());

            return new CachingObservableEnumerable<T>(sequence, cache);
        }
    }
}
