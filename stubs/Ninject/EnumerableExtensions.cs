// Stand-in for the one Ninject helper the parts call: ToEnumerable(), which hands a sequence on as
// a plain IEnumerable<T> (so the caller cannot cast it back to the collection behind it).
using System;
using System.Collections.Generic;

namespace Ninject.Infrastructure.Language
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> ToEnumerable<T>(this IEnumerable<T> series)
        {
            if (series == null) throw new ArgumentNullException("series");
            return Iterate(series);
        }

        private static IEnumerable<T> Iterate<T>(IEnumerable<T> series)
        {
            foreach (T item in series)
            {
                yield return item;
            }
        }
    }
}
