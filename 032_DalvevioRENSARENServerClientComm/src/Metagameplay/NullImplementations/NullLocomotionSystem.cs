/*
 * Stands in for movement so that nothing moves and nothing costs anything. Move requests are
 * ignored or report failure, paths come back empty and every movement range is zero.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullLocomotionSystem : ILocomotionSystem {

		/// <summary>
		/// Reports false and leaves the entity where it is.
		/// </summary>
		public bool MoveEntityOnPath(Entity entity, IntVector2D targetPosition, IPathResult path, bool updateCrouched) {
			return false;
		}

		public void MoveEntity(Entity entity, IntVector2D targetPosition, bool includeVisuals = true) { }

		/// <summary>
		/// Any move is priced as free through NeededActionsForMovement.CreateFree.
		/// </summary>
		public NeededActionsForMovement GetCostsForPathTo(Entity entity, IntVector2D targetPosition, IPathResult movementPath) {
			return NeededActionsForMovement.CreateFree();
		}

		/// <summary>
		/// Both overloads return PathResult.Empty, whatever the truncation flag is.
		/// </summary>
		public IPathResult GetMovementPath(Entity entity, IntVector2D targetPosition, ILocomotionParameters parameters, float effectiveMovementRange, bool allowTruncatedPathes = false) {
			return PathResult.Empty;
		}

		public IPathResult GetMovementPath(Entity entity, IntVector2D targetPosition, ILocomotionParameters parameters, bool allowTruncatedPathes = false) {
			return PathResult.Empty;
		}

		public float GetEffectiveMovementRange(Entity entity, ILocomotionParameters locomotionParameters) {
			return 0f;
		}

		public float GetEffectiveMovementRange(Entity entity, Activity activity) {
			return 0f;
		}

		public float GetMovementRangeFromAp(Entity entity, Activity activity, float ap) {
			return 0;
		}

		/// <summary>
		/// Reports no stance change and sets newStanceId to 0.
		/// </summary>
		public bool GetDesiredStanceChange(Entity entity, ILocomotionParameters locomotionParameters, out int newStanceId) {
			newStanceId = 0;
			return false;
		}

		/// <summary>
		/// Returns PathResult.Empty rather than a shortened copy of the given path.
		/// </summary>
		public IPathResult TruncatePath(Entity entity, IPathResult path, float truncationRange) {
			return PathResult.Empty;
		}

	}

}
