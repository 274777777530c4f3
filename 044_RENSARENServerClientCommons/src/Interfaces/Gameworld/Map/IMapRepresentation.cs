/*
 * Queries the live map: its grid, line of sight and dimensions, range-limited paths, reachable
 * cells, walkable cells within an area, and conversion between cells and world positions.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map.LineOfSight;
using RENSAREN.ServerClientCommons.Interfaces.Pathfinding;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface IMapRepresentation
	{
		IRuntimeGrid GameGrid { get; }

		ILineOfSightDetectionSystem LineOfSightDetectionSystem { get; }

		IntVector2D GridDimensions { get; }

		IPathResult GetPath(IntVector2D start, IntVector2D end, int range);
		ICellPositionSet GetReachableCells(IntVector2D from, int range);
		Vector2D GetWorldPosition(IntVector2D position);
		IntVector2D GetCellCoordinates(Vector2D coordinates);
		ICellPositionSet GetWalkableCellsWithinArea(ICellArea area);
		IRuntimeGridCell this[IntVector2D position] { get; }
		/// <summary>
		/// Multi-start overload of GetReachableCells, taking several origin cells with one shared
		/// range.
		/// </summary>
		ICellPositionSet GetReachableCells(System.Collections.Generic.IEnumerable<IntVector2D> from, int range);
	}
}
