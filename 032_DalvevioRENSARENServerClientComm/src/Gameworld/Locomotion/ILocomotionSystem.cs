using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    /// <summary>
    /// Responsible for constructing path and movement validation and movement
    /// </summary>
    public interface ILocomotionSystem
    {
        /// <summary>
        /// Moves the specified entity on a path.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="targetPosition">The target position.</param>
        /// <param name="path">The path.</param>
        /// <param name="updateCrouched">if set to <c>true</c> update the crouch state.</param>
        /// <returns><c>true</c> if entity walked on the whole path, <c>false</c> if entity was interrupted</returns>
        bool MoveEntityOnPath(Entity entity, IntVector2D targetPosition, IPathResult path, bool updateCrouched = true);

        /// <summary>
        /// Moves the entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="targetPosition">The target position.</param>
        /// <param name="includeVisuals">if set to <c>true</c> [include visuals].</param>
        void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true);
        /// <summary>
        /// Gets the costs for given path.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="targetPosition">The target position.</param>
        /// <param name="movementPath">The movement path.</param>
        /// <returns>NeededActionsForMovement.</returns>
        NeededActionsForMovement GetCostsForPathTo(Entity entity, IntVector2D targetPosition, IPathResult movementPath);

        /// <summary>
        /// Calculates and returns the most cost efficient path between the entities position and the specified target position,
        /// truncated at the AP's to be spent for movement.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="targetPosition">The target position of the path.</param>
        /// <param name="parameters">The locomotion parameters.</param>
        /// <param name="allowTruncatedPathes">allow pathfinder to calculate truncated paths</param>
        /// <returns>The movement path.</returns>
        IPathResult GetMovementPath(Entity entity, IntVector2D targetPosition, ILocomotionParameters parameters, bool allowTruncatedPathes = false);
        /// <summary>
        /// Gets the effective movement range.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="locomotionParameters">The locomotion parameters.</param>
        /// <returns></returns>
        float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters);
        /// <summary>
        /// The range is taken from the locomotion of the activity.
        /// </summary>
        float GetEffectiveMovementRange(Entity entity, Activity activity);
        /// <summary>
        /// Converts an amount of AP into a distance for this activity's movement. For example, with
        /// a range of 2 per AP, 3 AP gives 6.
        /// </summary>
        float GetMovementRangeFromAp(Entity entity, Activity activity, float ap);
        /// <summary>
        /// Gets the desired stance change.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="locomotionParameters">The locomotion parameters.</param>
        /// <param name="newStanceId">New stance id.</param>
        /// <returns>True if a valid state exists, false otherwise.</returns>
        bool GetDesiredStanceChange(Entity entity, ILocomotionParameters locomotionParameters, out int newStanceId);
        
        /// <summary>
        /// Truncates the specified path so it does not exceed the length as specified by the range parameter.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="path">The path to be truncated.</param>
        /// <param name="truncationRange">The range.</param>
        /// <returns></returns>
        IPathResult TruncatePath(Entity entity, IPathResult path, float truncationRange);
    }
}
