/*
 * Wraps another locomotion system, memoizes its path queries and forwards every other call
 * unchanged. Both GetMovementPath overloads go through one ValueCache keyed on entity, target
 * cell, parameters and the truncation flag. A repeated request for the same combination can
 * therefore be answered without rerunning pathfinding. Nothing in this class clears that cache,
 * including MoveEntity and MoveEntityOnPath.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
    using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;

    using global::RENSAREN.Core.Compatibility.Math;

    public class CachedLocomotionSystem : ILocomotionSystem
    {
        /// <summary>
        /// The factory lambda below takes the first four type arguments as the key and produces the
        /// fifth, the path result.
        /// </summary>
        private readonly ValueCache<Entity, IntVector2D, ILocomotionParameters, bool, IPathResult>
            mGetMovementPathCache;

        private readonly ILocomotionSystem mLocomotionSystem;

        public CachedLocomotionSystem(ILocomotionSystem locomotionSystem)
        {
            this.mLocomotionSystem = locomotionSystem;

            // The factory always calls the wrapped system's four-argument overload. Because of
            // that, a range passed to the five-argument overload never reaches pathfinding.
            this.mGetMovementPathCache =
                new ValueCache<Entity, IntVector2D, ILocomotionParameters, bool, IPathResult>(
                    (entity, targetPosition, parameters, allowTruncatedPathes) =>
                        {
                            return this.mLocomotionSystem.GetMovementPath(
                                entity,
                                targetPosition,
                                parameters,
                                allowTruncatedPathes);
                        });
        }

        /// <summary>
        /// The wrapped call receives the updateCrouched value the caller passed in.
        /// </summary>
        public bool MoveEntityOnPath(Entity entity, IntVector2D targetPosition, IPathResult path, bool updateCrouched)
        {
            return this.mLocomotionSystem.MoveEntityOnPath(entity, targetPosition, path, updateCrouched);
        }

        public void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true)
        {
            this.mLocomotionSystem.MoveEntity(entity, targetPosition, includeVisuals);
        }

        public NeededActionsForMovement GetCostsForPathTo(
            Entity entity,
            IntVector2D targetPosition,
            IPathResult movementPath)
        {
            return this.mLocomotionSystem.GetCostsForPathTo(entity, targetPosition, movementPath);
        }

        /// <summary>
        /// effectiveMovementRange is used neither in the cache key nor in the wrapped call. Two
        /// calls that differ only in range get the same result, which was computed without any
        /// range.
        /// </summary>
        public IPathResult GetMovementPath(
            Entity entity,
            IntVector2D targetPosition,
            ILocomotionParameters parameters,
            float effectiveMovementRange,
            bool allowTruncatedPathes = false)
        {
            return this.mGetMovementPathCache.Get(entity, targetPosition, parameters, allowTruncatedPathes);
        }

        public IPathResult GetMovementPath(
            Entity entity,
            IntVector2D targetPosition,
            ILocomotionParameters parameters,
            bool allowTruncatedPathes = false)
        {
            // Shares its cache with the five-argument overload, so a path stored through one is
            // returned by the other.
            return this.mGetMovementPathCache.Get(entity, targetPosition, parameters, allowTruncatedPathes);
        }

        /// <summary>
        /// Range queries and the remaining members below forward to the wrapped system without
        /// caching.
        /// </summary>
        public float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters)
        {
            return this.mLocomotionSystem.GetEffectiveMovementRange(entity, locomotionParameters);
        }

        public float GetEffectiveMovementRange(Entity entity, Activity activity)
        {
            return this.mLocomotionSystem.GetEffectiveMovementRange(entity, activity);
        }

        public float GetMovementRangeFromAp(Entity entity, Activity activity, float ap)
        {
            return this.mLocomotionSystem.GetMovementRangeFromAp(entity, activity, ap);
        }

        public bool GetDesiredStanceChange(Entity entity, ILocomotionParameters locomotionParameters, out int newStanceId)
        {
            return this.mLocomotionSystem.GetDesiredStanceChange(entity, locomotionParameters, out newStanceId);
        }

        public IPathResult TruncatePath(Entity entity, IPathResult path, float truncationRange)
        {
            return this.mLocomotionSystem.TruncatePath(entity, path, truncationRange);
        }
    }
}
