/*
 * Declares observable collection contracts: a caching enumerable that can be refreshed and edited,
 * a collection updated from a whole list, and a factory for caching enumerables.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Collections;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Collections
{
    internal interface ICachingObservableEnumerable<T> : IObservableEnumerable<T>
    {
        void Refresh();
        /// <summary>
        /// Removes items by predicate rather than by reference.
        /// </summary>
        void Remove(Func<T, bool> predicate);
        void Add(IEnumerable<T> items);
        void Add(T item);
    }

    internal interface IMyObservableCollection<T> : IObservableEnumerable<T>
    {
        void Update(IEnumerable<T> list);
    }

    internal interface IObservableEnumerableFactory
    {
        /// <summary>
        /// Takes the initial items plus a function yielding a promise of the sequence, rather than
        /// a single promise, so the sequence can be requested more than once.
        /// </summary>
        ICachingObservableEnumerable<T> CreateCaching<T>(IEnumerable<T> initial, Func<IPromise<IEnumerable<T>>> sequence);
    }
}
