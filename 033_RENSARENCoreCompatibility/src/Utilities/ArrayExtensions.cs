/*
 * In-place, stable insertion sort of an array by a comparison delegate; it returns the same array
 * so calls can be chained.
 */
using System;

namespace RENSAREN.Core.Compatibility.Utilities
{
    public static class ArrayExtensions
    {
        public static T[] InsertionSort<T>(this T[] self, Comparison<T> comparison)
        {
            if (self == null)
            {
                throw new ArgumentNullException("self");
            }

            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }

            var count = self.Length;
            for (var i = 1; i < count; ++i)
            {
                var temp = self[i];
                var j = i - 1;

                // A strict > keeps equal elements in their original order. Tracing [3,1,2]: at i=1
                // the 3 shifts right to give [1,3,2]; at i=2 the 3 shifts again to give [1,2,3].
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
