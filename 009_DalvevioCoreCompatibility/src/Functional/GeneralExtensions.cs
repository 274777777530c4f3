/*
 * Small extensions for range checks on comparable values and for counted loops driven by an int or
 * uint. The uint overloads cast the count and forward to the int versions.
 */
namespace Dalvevio.Core.Compatibility.Functional
{
    using System;
    using System.Collections.Generic;

    public static class GeneralExtensions
    {
        public static bool IsBetween<T>(this T value, T inclusiveLowerBound, T inclusiveUpperBound) where T : IComparable<T>
        {
            // Both bounds count as inside. For example, 5.IsBetween(1, 5) is true, while
            // 5.IsStrictlyBetween(1, 5) is false. If the lower bound is above the upper bound,
            // both checks return false for every value.
            return value.CompareTo(inclusiveLowerBound) >= 0 && value.CompareTo(inclusiveUpperBound) <= 0;
        }

        public static bool IsStrictlyBetween<T>(this T value, T exclusiveLowerBound, T exclusiveUpperBound) where T : IComparable<T>
        {
            return value.CompareTo(exclusiveLowerBound) > 0 && value.CompareTo(exclusiveUpperBound) < 0;
        }

        public static void Repeat(this int count, Action action)
        {
            // A count of zero or less runs the action no times.
            for (int i = 0; i < count; ++i)
            {
                action();
            }
        }

        [CLSCompliant(false)]
        public static void Repeat(this uint count, Action action)
        {
            ((int)count).Repeat(action);
        }

        /// <summary>
        /// The action receives the zero-based index, from 0 up to count - 1.
        /// </summary>
        public static void Repeat(this int count, Action<int> action)
        {
            for (int i = 0; i < count; ++i)
            {
                action(i);
            }
        }

        [CLSCompliant(false)]
        public static void Repeat(this uint count, Action<int> action)
        {
            ((int)count).Repeat(action);
        }

        /// <summary>
        /// Results are produced lazily, so the selector runs once per item enumerated. Enumerating
        /// the result twice calls it 2 * count times.
        /// </summary>
        public static IEnumerable<T> Select<T>(this int count, Func<T> selector)
        {
            for (int i = 0; i < count; ++i)
            {
                yield return selector();
            }
        }

        [CLSCompliant(false)]
        public static IEnumerable<T> Select<T>(this uint count, Func<T> selector)
        {
            return ((int)count).Select(selector);
        }
    }
}
