/*
 * Lets callers invalidate any IReachableRangesCalculator without knowing whether it caches. The
 * call is forwarded when the calculator implements ICachedReachabilityCalculator and does nothing
 * otherwise.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Extensions for <see cref="IReachableRangesCalculator"/>.
    /// Added to prevent NullReference exceptions when <see cref="IReachableRangesCalculator"/> isn't an <see cref="ICachedReachabilityCalculator"/>.
    /// </summary>
    public static class ReachabilityCalculatorExtensions
    {
        public static void Invalidate(this IReachableRangesCalculator calculator, Entity entity)
        {
            // A null calculator fails the type test and is silently ignored as well.
            if (calculator is ICachedReachabilityCalculator)
            {
                ((ICachedReachabilityCalculator) calculator).Invalidate(entity);
            }
        }

        /// <summary>
        /// Same type test, but it calls the parameterless Invalidate instead of the per-entity one.
        /// </summary>
        public static void InvalidateCache(this IReachableRangesCalculator calculator)
        {
            if (calculator is ICachedReachabilityCalculator)
            {
                ((ICachedReachabilityCalculator)calculator).Invalidate();
            }
        }
    }
}
