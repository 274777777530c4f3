/*
 * Presents a grid with no cells: every position is off the grid, and lookups give null, empty
 * lists or IntVector2D.InvalidVector. Event and update calls do nothing.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullRuntimeGrid : IRuntimeGrid {

		/// <summary>
		/// Every cell maps to Vector2D.Zero, and no world coordinate maps back to a valid cell.
		/// </summary>
		public Vector2D MapToWorldCoordinates(IntVector2D position) {
			return Vector2D.Zero;
		}

		public IntVector2D MapToCellCoordinates(Vector2D coordinates) {
			return IntVector2D.InvalidVector;
		}

		public bool IsPositionOnGrid(IntVector2D position) {
			return false;
		}

		public void On(ComponentRemovedEvent eventData) { }

		public void On(EntitySpawnedEvent eventData) { }

		public void On(StateChangeEvent eventData) { }

		/// <summary>
		/// Returns null for any position, including positions inside Dimensions.
		/// </summary>
		public IRuntimeGridCell this[IntVector2D position] => null;

		/// <summary>
		/// CellLength and Dimensions are never assigned, so they keep their type's default value.
		/// </summary>
		public float CellLength { get; }

		public IntVector2D Dimensions { get; }

		public void Update(Entity entity) { }

		public List<Entity> GetEntitiesFromPosition(IntVector2D position) {
			return new List<Entity>();
		}

		public IntVector2D GetClosestFreePosition(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions) {
			return IntVector2D.InvalidVector;
		}

		public IntVector2D GetClosestFreePositionWithoutOriginal(IntVector2D position, bool ignoreStaticEntitiesAndCellProperties, List<ILinkValidCondition> conditions) {
			return IntVector2D.InvalidVector;
		}

		/// <summary>
		/// Stores whatever is set, but nothing in this class reads it.
		/// </summary>
		public IGameObstacleThresholds ObstacleThresholds { get; set; }

	}

}
