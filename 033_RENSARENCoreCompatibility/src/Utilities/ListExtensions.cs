/*
 * List helpers: a reversed copy, wrap-around next and previous lookup by element, and an in-place
 * stable insertion sort over IList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public static class ListExtensions
    {
        public static List<T> ReverseCopy<T>(this List<T> self)
        {
            // ToList creates a new list, so reversing it leaves self unchanged.
            var result = self.ToList();
            result.Reverse();
            return result;
        }

        public static T WrappedNext<T> (this IList<T> self, T currentElement)
        {
            var currentIndex = self.IndexOf(currentElement);
		    // IndexOf takes the first match. In [a,b,c] the element after c is a. An element not
		    // in the list has index -1, so self[0] is returned, and an empty list throws.
		    var nextIndex = ((currentIndex + 1) >= self.Count) ? 0 : currentIndex + 1;

		    return self[nextIndex];
        }

        public static T WrappedPrevious<T> (this IList<T> self, T currentElement)
        {
            var currentIndex = self.IndexOf(currentElement);
		    // In [a,b,c] the element before a is c. An absent element gives -2, so the last
		    // element is returned.
		    var nextIndex = ((currentIndex - 1) < 0) ? self.Count - 1 : currentIndex - 1;

		    return self[nextIndex];
        }

        public static IList<T> InsertionSort<T>(this IList<T> self, Comparison<T> comparison)
        {
            if (self == null)
            {
                throw new ArgumentNullException("self");
            }

            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }

            var count = self.Count;
            for (var i = 1; i < count; ++i)
            {
                var temp = self[i];
                var j = i - 1;

                // As with the array version, the strict > keeps equal elements in their original
                // order.
                for (; j >= 0 && comparison(self[j], temp) > 0; --j)
                {
                    self[j + 1] = self[j];
                }
                self[j + 1] = temp;
            }

            return self;
        }
    }
}
