/*
 * Read-only view of a level grid that can be enumerated over its cells. Cells are found either by
 * integer position through the indexer or by an integer key. A position can be checked for lying
 * on the grid before it is used. Positions convert between world coordinates and cell coordinates,
 * alongside a cell length and the grid's integer dimension.
 */
using System.Collections;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IGameGrid : IEnumerable<IGameGridCell>
    {
        float CellLength { get; }

        IntVector2D Dimension { get; }

        IGameObstacleThresholds ObstacleThresholds { get; }

        IGameGridCell this[IntVector2D position] { get; }

        IGameGridCell GetCellByKey(int key);

        bool IsPositionOnGrid(IntVector2D position);

        Vector2D MapCellToWorldCoordinates(IntVector2D coordinates);
        IntVector2D MapToCellCoordinates(Vector2D coordinates);
    }
}
