namespace Dalvevio.Core.Compatibility.Functional
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Small sequence helpers beside Linq. Each runs at once (no deferred execution) unless it
    /// returns a sequence; those that return one are lazy like Linq.
    /// </summary>
    public static class Enumerable
    {
        /// <summary>
        /// The one item as a sequence of one.
        /// </summary>
        public static IEnumerable<T> AsEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Calls the action for each item, in order.
        /// </summary>
        public static void Apply<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var item in self)
            {
                action(item);
            }
        }

        /// <summary>
        /// Adds each item with ICollection.Add, so a dictionary throws on a duplicate key.
        /// </summary>
        public static void AddMany<T>(this ICollection<T> self, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                self.Add(item);
            }
        }

        public static bool IsEmpty<T>(this IEnumerable<T> self)
        {
            using (var enumerator = self.GetEnumerator())
            {
                return !enumerator.MoveNext();
            }
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> self)
        {
            return !self.IsEmpty();
        }

        /// <summary>
        /// Skips the null items.
        /// </summary>
        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> self)
        {
            foreach (var item in self)
            {
                if (item != null)
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// All items but the first; empty for an empty sequence.
        /// </summary>
        public static IEnumerable<T> ButFirst<T>(this IEnumerable<T> self)
        {
            var first = true;
            foreach (var item in self)
            {
                if (first)
                {
                    first = false;
                    continue;
                }
                yield return item;
            }
        }

        public static IEnumerable<TKey> SelectKeys<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> self)
        {
            foreach (var pair in self)
            {
                yield return pair.Key;
            }
        }

        public static IEnumerable<TValue> SelectValues<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> self)
        {
            foreach (var pair in self)
            {
                yield return pair.Value;
            }
        }

        /// <summary>
        /// The largest item, or the given value for an empty sequence.
        /// </summary>
        public static T MaxOr<T>(this IEnumerable<T> self, T valueIfEmpty) where T : IComparable<T>
        {
            var found = false;
            var max = valueIfEmpty;
            foreach (var item in self)
            {
                if (!found || item.CompareTo(max) > 0)
                {
                    found = true;
                    max = item;
                }
            }
            return max;
        }

        /// <summary>
        /// The item whose key is smallest, the first of them on a tie; default(T) (null) for an
        /// empty sequence.
        /// </summary>
        public static T MinElement<T, TKey>(this IEnumerable<T> self, Func<T, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var found = false;
            var best = default(T);
            var bestKey = default(TKey);
            foreach (var item in self)
            {
                var key = keySelector(item);
                if (!found || comparer.Compare(key, bestKey) < 0)
                {
                    found = true;
                    best = item;
                    bestKey = key;
                }
            }
            return best;
        }
    }
}
