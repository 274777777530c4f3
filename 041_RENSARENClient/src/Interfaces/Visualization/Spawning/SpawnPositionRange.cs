using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Pathfinding;

namespace RENSAREN.Client.Interfaces.Visualization.Spawning
{
    /// <summary>
    /// Where a candidate may be spawned: every cell within its movement range of one of the start
    /// positions, or, when there are no start positions, the walkable cells of the alternative
    /// spawn area. Fixed by the constructor.
    /// </summary>
    public class SpawnPositionRange
    {
        public IEnumerable<IntVector2D> StartPositions { get; private set; }
        public int MovementRange { get; private set; }
        public ICellArea AlternativeSpawnArea { get; private set; }

        public SpawnPositionRange(IEnumerable<IntVector2D> startPositions, int movementRange, ICellArea alternativeSpawnArea)
        {
            StartPositions = startPositions;
            MovementRange = movementRange;
            AlternativeSpawnArea = alternativeSpawnArea;
        }

        /// <summary>
        /// The cells of this range on the given map; each call resolves anew.
        /// </summary>
        public ICellPositionSet Resolve(IMapRepresentation mapRepresentation)
        {
            return ReachableCellsResolver.Resolve(mapRepresentation, StartPositions, MovementRange, AlternativeSpawnArea);
        }
    }
}
