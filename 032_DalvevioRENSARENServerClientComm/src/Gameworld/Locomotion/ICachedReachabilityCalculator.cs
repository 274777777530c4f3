using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Interface to access the cached version of the ReachableRangesCalculation to be conform with the dependency injection pattern.
    /// </summary>
    public interface ICachedReachabilityCalculator : IReachableRangesCalculator
    {
        /// <summary>
        /// Called to invalidate the cache.
        /// </summary>
        void Invalidate();
        /// <summary>
        /// Called to invalidate the cache for entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        void Invalidate(Entity entity);
    }
}
