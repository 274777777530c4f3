/*
 * Gives loop-based replacements for common Linq operators, as IEnumerable<T> extension methods
 * with an AotCompatible suffix. Each operator walks its source once, with foreach or an explicit
 * enumerator. The selector overloads of Min and Max feed a lazy projection into one shared Extreme
 * routine. Both sort directions go through one Sort routine, which sorts a list of indices and
 * then copies the items out in that order. The parameterless Last forms delegate to their
 * predicate overloads with an accept-all predicate, and GetValueAotCompatible reads a property by
 * invoking its getter method directly. The class keeps no state beyond two message constants.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dalvevio.Core.Compatibility.AoT
{
    /// <summary>
    /// Plain-loop counterparts of the Linq operators whose generic implementations need code
    /// generated at run time on ahead-of-time compiled platforms. Each behaves like its Linq
    /// namesake: Last, Min and Max throw InvalidOperationException on an empty sequence, the
    /// OrDefault forms return default(T), and the sorts are stable.
    /// </summary>
    public static class AoTLinqExtension
    {
        /// <summary>
        /// Exception messages shared by the throwing operators. Min and Max raise NO_ELEMENTS; Last
        /// raises NO_MATCH, even when it was called without a predicate.
        /// </summary>
        private const string NO_ELEMENTS = "Sequence contains no elements";
        private const string NO_MATCH = "Sequence contains no matching element";

        public static bool AnyAotCompatible<T>(this IEnumerable<T> source)
        {
            // Only one MoveNext is made, so at most one element is pulled. The using block
            // disposes the enumerator even though the sequence is left unfinished.
            using (var enumerator = source.GetEnumerator())
            {
                return enumerator.MoveNext();
            }
        }

        /// <summary>
        /// Compares with object.Equals; null matches null.
        /// </summary>
        public static bool ContainsAotCompatible<T>(this IEnumerable<T> source, T value)
        {
            // A new comparer is built on every call. The loop returns on the first match, so items
            // after it are never enumerated.
            var comparer = new AotCompatibleComparer<T>();
            foreach (var item in source)
            {
                if (comparer.Equals(item, value))
                {
                    return true;
                }
            }
            return false;
        }

        public static T FirstOrDefaultAotCompatible<T>(this IEnumerable<T> source)
        {
            foreach (var item in source)
            {
                // The first pass through the loop returns, so only an empty source reaches
                // default(T). A result of default(T) cannot be told apart from a first element
                // that equals default(T).
                return item;
            }
            return default(T);
        }

        public static T FirstOrDefaultAotCompatible<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            return default(T);
        }

        public static T LastAotCompatible<T>(this IEnumerable<T> source)
        {
            // The accept-all predicate routes through the predicate overload, so an empty source
            // throws NO_MATCH rather than NO_ELEMENTS.
            return source.LastAotCompatible(_ => true);
        }

        public static T LastAotCompatible<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            // found is tracked apart from last because a matching item may itself equal
            // default(T). For example, with source {0} and an accept-all predicate, last stays 0
            // but found becomes true, so 0 is returned instead of an exception.
            var found = false;
            var last = default(T);
            // The whole source is always enumerated, even when it is a list, because the last
            // match is only known after the end.
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    found = true;
                    last = item;
                }
            }
            if (!found)
            {
                throw new InvalidOperationException(NO_MATCH);
            }
            return last;
        }

        public static T LastOrDefaultAotCompatible<T>(this IEnumerable<T> source)
        {
            return source.LastOrDefaultAotCompatible(_ => true);
        }

        public static T LastOrDefaultAotCompatible<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            // Unlike LastAotCompatible there is no found flag, so when nothing matches the initial
            // default(T) is returned.
            var last = default(T);
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    last = item;
                }
            }
            return last;
        }

        /// <summary>
        /// Reads the property through its getter method (non-public getters too); index is null
        /// for a property without parameters.
        /// </summary>
        public static object GetValueAotCompatible(this PropertyInfo property, object target, object[] index)
        {
            var getter = property.GetGetMethod(true);
            if (getter == null)
            {
                throw new ArgumentException(string.Format("Property {0} has no getter", property.Name));
            }
            // The index array is passed as the getter's arguments. For an indexer it must hold one
            // value per index parameter.
            return getter.Invoke(target, index);
        }

        #region Sum

        public static int SumAotCompatible<T>(this IEnumerable<T> source, Func<T, int> selector)
        {
            var sum = 0;
            foreach (var item in source)
            {
                // checked makes an overflow throw OverflowException instead of wrapping around.
                // For example, a running sum of int.MaxValue plus 1 throws.
                sum = checked(sum + selector(item));
            }
            return sum;
        }

        public static long SumAotCompatible<T>(this IEnumerable<T> source, Func<T, long> selector)
        {
            long sum = 0;
            foreach (var item in source)
            {
                // The long sum is checked in the same way, so it throws past long.MaxValue.
                sum = checked(sum + selector(item));
            }
            return sum;
        }

        public static float SumAotCompatible<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            var sum = 0f;
            foreach (var item in source)
            {
                // Floating-point sums are unchecked. Overflow gives infinity, and a NaN from the
                // selector turns the whole sum into NaN.
                sum += selector(item);
            }
            return sum;
        }

        public static double SumAotCompatible<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            var sum = 0d;
            foreach (var item in source)
            {
                sum += selector(item);
            }
            return sum;
        }

        #endregion

        #region Min and Max

        public static int MinAotCompatible(this IEnumerable<int> source)
        {
            // sign -1 makes Extreme keep the smallest value. The plain overloads pass the source
            // straight through.
            return Extreme(source, -1);
        }

        public static long MinAotCompatible(this IEnumerable<long> source)
        {
            return Extreme(source, -1);
        }

        public static float MinAotCompatible(this IEnumerable<float> source)
        {
            return Extreme(source, -1);
        }

        public static double MinAotCompatible(this IEnumerable<double> source)
        {
            return Extreme(source, -1);
        }

        public static int MaxAotCompatible(this IEnumerable<int> source)
        {
            return Extreme(source, 1);
        }

        public static long MaxAotCompatible(this IEnumerable<long> source)
        {
            return Extreme(source, 1);
        }

        public static float MaxAotCompatible(this IEnumerable<float> source)
        {
            return Extreme(source, 1);
        }

        public static double MaxAotCompatible(this IEnumerable<double> source)
        {
            return Extreme(source, 1);
        }

        public static int MinAotCompatible<T>(this IEnumerable<T> source, Func<T, int> selector)
        {
            // Project yields each selector result lazily, so the selector runs once per item
            // during the single pass Extreme makes. An empty source still throws NO_ELEMENTS.
            return Extreme(Project(source, selector), -1);
        }

        public static long MinAotCompatible<T>(this IEnumerable<T> source, Func<T, long> selector)
        {
            return Extreme(Project(source, selector), -1);
        }

        public static float MinAotCompatible<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            return Extreme(Project(source, selector), -1);
        }

        public static double MinAotCompatible<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            return Extreme(Project(source, selector), -1);
        }

        public static int MaxAotCompatible<T>(this IEnumerable<T> source, Func<T, int> selector)
        {
            return Extreme(Project(source, selector), 1);
        }

        public static long MaxAotCompatible<T>(this IEnumerable<T> source, Func<T, long> selector)
        {
            return Extreme(Project(source, selector), 1);
        }

        public static float MaxAotCompatible<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            return Extreme(Project(source, selector), 1);
        }

        public static double MaxAotCompatible<T>(this IEnumerable<T> source, Func<T, double> selector)
        {
            return Extreme(Project(source, selector), 1);
        }

        private static IEnumerable<TValue> Project<T, TValue>(IEnumerable<T> source, Func<T, TValue> selector)
        {
            foreach (var item in source)
            {
                yield return selector(item);
            }
        }

        /// <summary>
        /// sign 1 keeps the largest value, -1 the smallest.
        /// </summary>
        private static TValue Extreme<TValue>(IEnumerable<TValue> source, int sign) where TValue : IComparable<TValue>
        {
            // An explicit enumerator lets the first element seed result, so no sentinel value such
            // as int.MaxValue is needed.
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                {
                    throw new InvalidOperationException(NO_ELEMENTS);
                }
                var result = enumerator.Current;
                while (enumerator.MoveNext())
                {
                    // Multiplying CompareTo by sign turns one test into either max or min. For Min
                    // with result 5 and current 3, CompareTo is negative, and times -1 it becomes
                    // positive, so 3 replaces 5. Ties give 0 and keep the earlier element.
                    // float.CompareTo orders NaN below every number, so Min returns NaN if any
                    // element is NaN, and Max skips NaN unless every element is NaN.
                    if (enumerator.Current.CompareTo(result) * sign > 0)
                    {
                        result = enumerator.Current;
                    }
                }
                return result;
            }
        }

        #endregion

        #region Sorting

        public static IEnumerable<T> OrderByAotCompatible<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return Sort(source, keySelector, 1);
        }

        public static IEnumerable<T> OrderByDescendingAotCompatible<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            return Sort(source, keySelector, -1);
        }

        /// <summary>
        /// Sorts a copy at once; items with equal keys keep their order (the index breaks ties).
        /// </summary>
        private static IEnumerable<T> Sort<T, TKey>(IEnumerable<T> source, Func<T, TKey> keySelector, int direction)
        {
            // The source is enumerated exactly once, and later changes to it do not reach the
            // returned list. The sort runs immediately, not when the result is enumerated.
            var items = new List<T>(source);
            var keys = new List<TKey>(items.Count);
            var indices = new List<int>(items.Count);
            for (var i = 0; i < items.Count; i++)
            {
                // The key selector runs once per item here, not once per comparison.
                keys.Add(keySelector(items[i]));
                indices.Add(i);
            }
            // Comparer<TKey>.Default makes the sort throw when TKey implements neither
            // IComparable<TKey> nor IComparable.
            var comparer = Comparer<TKey>.Default;
            // List.Sort alone is not stable. Falling back to the original index when keys tie
            // makes the order total. For example, ascending keys [2,1,2] at indices 0,1,2 sort to
            // indices 1,0,2.
            indices.Sort((a, b) =>
            {
                // direction flips only the key comparison, never the index tiebreak, so descending
                // sorts stay stable as well.
                var byKey = comparer.Compare(keys[a], keys[b]) * direction;
                return byKey != 0 ? byKey : a.CompareTo(b);
            });
            var sorted = new List<T>(items.Count);
            foreach (var index in indices)
            {
                sorted.Add(items[index]);
            }
            return sorted;
        }

        #endregion
    }
}
