/*
 * Holds no tile triggers: additions are not stored, and removals, status updates and position
 * updates do nothing. Snapshots are neither produced nor applied.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.EntityStateChange;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullTileTriggerController : ITileTriggerController {

		/// <summary>
		/// Starts empty and nothing in this class adds to it, so enumerating the controller yields
		/// no triggers.
		/// </summary>
		private List<ARuntimeMovementTrigger> mTriggers = new List<ARuntimeMovementTrigger>();

		public IEnumerator<ARuntimeMovementTrigger> GetEnumerator() {
			return mTriggers.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		public void RemoveTrigger(ARuntimeMovementTrigger runtimeMovementTrigger) { }

		public void UpdateStatusValueConditions() { }

		public void OnEntityPositionUpdate(Entity entity, IntVector2D position) { }

		/// <summary>
		/// Returns null and does not keep the definition.
		/// </summary>
		public ARuntimeMovementTrigger AddMovementTrigger(MovementTriggerDefinition movementTriggerDefinition) {
			return null;
		}

		public void InitalizeFrom(ILevelData levelData) { }

		/// <summary>
		/// Returns null, so callers saving state must expect no snapshot. ApplySnapshot ignores
		/// whatever it is given.
		/// </summary>
		public TileTriggerControllerSnapshot GetSnapshot() {
			return null;
		}

		public void ApplySnapshot(TileTriggerControllerSnapshot snapshot) { }

	}

}
