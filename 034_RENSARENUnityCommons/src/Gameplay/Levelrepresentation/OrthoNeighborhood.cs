/*
 * Supplies the four orthogonal grid neighbours of a tile to the ANeighborhood base, each tagged
 * with its direction.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class OrthoNeighborhood : ANeighborhood
    {
        /// <summary>
        /// The order is West, North, East, South, with North at Y - 1. For (5, 5) that gives (4,5),
        /// (5,4), (6,5), (5,6). Results are not clamped to the grid, so edge tiles yield negative
        /// coordinates.
        /// </summary>
        protected override IEnumerable<NeighbourRelation> GenerateNeighborPositions(IntVector2D position)
        {
            yield return new NeighbourRelation(new IntVector2D(position.X - 1, position.Y), DirectionType.West);
            yield return new NeighbourRelation(new IntVector2D(position.X, position.Y - 1), DirectionType.North);
            yield return new NeighbourRelation(new IntVector2D(position.X + 1, position.Y), DirectionType.East);
            yield return new NeighbourRelation(new IntVector2D(position.X, position.Y + 1), DirectionType.South);
        }
    }
}
