/*
 * Converts integer cell positions to continuous world coordinates and back, and checks whether a
 * cell position lies on the grid.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IGridCoordinateMapper
    {
        Vector2D MapToWorldCoordinates(IntVector2D position);

        IntVector2D MapToCellCoordinates(Vector2D coordinates);

        bool IsPositionOnGrid(IntVector2D position);
    }
}
