/*
 * Runs a sequence of delegates one at a time and stops as soon as a continuation predicate returns
 * false.
 */
namespace Dalvevio.Core.Compatibility
{
    using System;
    using System.Collections.Generic;

    public static class IEnumerableActionsExtensions
    {
        public static void While(this IEnumerable<Action> self, Func<bool> continuePredicate)
        {
            IEnumerator<Action> enumerator = self.GetEnumerator();

            while (enumerator.MoveNext())
            {
                enumerator.Current();

                // The predicate is checked after each action, so the first action always runs when
                // the sequence is not empty.
                if (!continuePredicate())
                {
                    break;
                }
            }
        }
        
        public static T While<T>(this IEnumerable<Func<T>> self, Func<T, bool> continuePredicate)
        {
            IEnumerator<Func<T>> enumerator = self.GetEnumerator();

            while (enumerator.MoveNext())
            {
                T result = enumerator.Current();

                if (!continuePredicate(result))
                {
                    // Returns the first result that fails the predicate. If every result passes,
                    // or the sequence is empty, default(T) is returned.
                    return result;
                }
            }

            return default(T);
        }
    }
}
