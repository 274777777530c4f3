/*
 * Extension helpers for copying collections and removing entries from them. Each Clone overload
 * builds a fresh instance of the same collection type through its parameterless constructor, then
 * passes it the cloned entries. The entries are either single clonable values or key/value pairs
 * whose parts are both clonable. RemoveAll picks an in-place removal path for List<T> and a
 * generic path for any other ICollection<T>.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [Obsolete("Used by DevBoost only")]
    public static class Collection
    {
        public static T Clone<T, TEntry>(this T collection)
            where T : ICollection<TEntry>, new()
            where TEntry : IClonable<TEntry>
        {
            T result = new T();
            result.AddMany(collection.Select(entry => entry.Clone()));

            return result;
        }

        public static T Clone<T, TKey, TValue>(this T collection)
            where T : ICollection<KeyValuePair<TKey, TValue>>, new()
            where TKey : IClonable<TKey>
            where TValue : IClonable<TValue>
        {
            T result = new T();
            result.AddMany(collection.Select(pair => pair.Clone()));

            return result;
        }

        private static void GenericRemoveAll<T>(this ICollection<T> self, Func<T, bool> predicate)
        {
            // Matches are copied into a separate list before anything is removed, because removing
            // from a collection while it is being enumerated invalidates the enumerator.
            List<T> toRemove = self.Where(predicate).ToList();

            foreach (T item in toRemove)
            {
                self.Remove(item);
            }
        }

        public static void RemoveAll<T>(this ICollection<T> self, Func<T, bool> predicate)
        {
            List<T> list = self as List<T>;

            if (list != null)
            {
                // The predicate is wrapped in a lambda because a Func<T, bool> cannot be passed
                // where List.RemoveAll expects a Predicate<T>.
                list.RemoveAll(item => predicate(item));
                return;
            }

            GenericRemoveAll(self, predicate);
        }
    }
}
