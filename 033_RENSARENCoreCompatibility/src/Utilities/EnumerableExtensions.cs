using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Core.Compatibility.Utilities
{
    /// <summary>
    /// Extension class for IEnumerable
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns the min value for the acessor on self
        /// </summary>
        /// <param name="self">self</param>
        /// <param name="accessor">The value accessor</param>
        public static int MinValue<T>(this IEnumerable<T> self, Func<T, int> accessor)
        {
            // An empty sequence returns Int32.MaxValue rather than throwing.
            var minValue = Int32.MaxValue;

            foreach (var item in self)
            {
                var value = accessor(item);
                if (value < minValue)
                {
                    minValue = value;
                }
            }

            return minValue;
        }

        /// <summary>
        /// Filtering happens before projection, so the selector never sees items the predicate
        /// rejects.
        /// </summary>
        public static IEnumerable<TResult> SelectIf<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector, Func<TSource, bool> predicate)
        {
            return source.Where(predicate).Select(selector);
        }

        public static IEnumerable<TResult> SelectManyIf<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, IEnumerable<TResult>> selector, Func<TSource, bool> predicate)
        {
            return source.Where(predicate).SelectMany(selector);
        }

        /// <summary>
        /// Determines whether no element of the source satisfies the predicate.
        /// </summary>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="predicate">The predicate.</param>
        /// <returns>
        /// 	<c>true</c> if no element satisfies the predicate; otherwise, <c>false</c>.
        /// </returns>
        public static bool None<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            // An empty source returns true; evaluation stops at the first element that matches.
            return source.All(a => !predicate(a));
        }
    }
}
