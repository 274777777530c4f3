/*
 * Converts between integer cell positions and world coordinates, and tests whether a cell lies on
 * the grid.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map
{
	public interface IGridCoordinateMapper
	{
		Vector2D MapToWorldCoordinates(IntVector2D position);
		IntVector2D MapToCellCoordinates(Vector2D coordinates);
		bool IsPositionOnGrid(IntVector2D position);
	}
}
