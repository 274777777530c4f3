using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

namespace RENSAREN.UnityCommons.Utilities
{
    public static class Enumerable
    {
        /// <summary>
        /// Get the index of the element in the enumeration which satisfies the given filter
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        /// <param name="filter"></param>
        /// <returns>The element id if an element has been found. Otherwise -1. </returns>
        public static int IndexOf<T>(this IEnumerable<T> enumerable, Predicate<T> filter)
        {
            var index = 0;
            foreach (var element in enumerable)
            {
                if (filter(element))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Will call dispose on every element of the enumeration.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        public static void DisposeAll<T>(this IEnumerable<T> enumerable) where T: IDisposable
        {
            // Disposes every element; an element that throws stops the rest.
            enumerable.Apply(e => e.Dispose());
        }

        /// <summary>
        /// Yields start through start+count-1; a count of zero or less yields nothing, e.g. (3, 2)
        /// gives 3 and 4.
        /// </summary>
        public static IEnumerable<int> NumericRange(int start, int count)
        {
            for (int i = start; i < start+count; i++)
            {
                yield return i;
            }
        }
    }
}
