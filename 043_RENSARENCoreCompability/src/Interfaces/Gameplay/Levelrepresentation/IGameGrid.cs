/*
 * Enumerable grid of IGameGridCell with a Dimension, indexed by position or by int key. It checks
 * whether a position lies on the grid, gives an integer distance between two positions, and
 * converts between cell and world coordinates.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    public interface IGameGrid : System.Collections.Generic.IEnumerable<IGameGridCell>
    {
        IntVector2D Dimension { get; }

        IGameGridCell this[IntVector2D position] { get; }

        IGameGridCell GetCellByKey(int key);

        bool IsPositionOnGrid(IntVector2D position);

        int GetDistance(IntVector2D from, IntVector2D to);

        /// <summary>
        /// Maps cell to world.
        /// </summary>
        /// <returns>The cell to world.</returns>
        /// <param name="coordinates">Coordinates.</param>
        Vector2D MapCellToWorldCoordinates(IntVector2D coordinates);

        /// <summary>
        /// Reverse direction of MapCellToWorldCoordinates: maps a world Vector2D to integer cell
        /// coordinates.
        /// </summary>
        IntVector2D MapToCellCoordinates(Vector2D coordinates);
    }
}
