/*
 * Picks candidate spawn positions: the cells reachable from the start positions within the
 * movement range, minus the start positions themselves, or, when nothing remains, the walkable
 * cells of an alternative area.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Pathfinding
{
    public static class ReachableCellsResolver
    {
        public static ICellPositionSet Resolve(IMapRepresentation mapRepresentation, IEnumerable<IntVector2D> startPositions, int movementRange, ICellArea alternativeSpawnArea)
        {
            // Except also drops duplicate positions, and the passed comparer decides which
            // positions count as equal.
            List<IntVector2D> possibleSpawnPositions = mapRepresentation
                .GetReachableCells(startPositions, movementRange)
                .Except(startPositions, new AotCompatibleComparer<IntVector2D>())
                .ToList();

            IEnumerable<IntVector2D> positions;
            // The fallback applies whenever every reachable cell is a start cell.
            if (!possibleSpawnPositions.Any())
            {
                var positionsList = mapRepresentation.GetWalkableCellsWithinArea(alternativeSpawnArea);
                positions = positionsList;
            }
            else
            {
                positions = possibleSpawnPositions;
            }

            return new CellPositionSet(positions);
        }
    }
}
