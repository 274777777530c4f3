/*
 * Supplies the eight grid neighbours of a tile, orthogonal and diagonal, to the ANeighborhood
 * base, each tagged with its direction.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class OmniNeighborhood : ANeighborhood
    {
        /// <summary>
        /// Yields the neighbours clockwise, starting at West. North is Y - 1, so Y grows southward.
        /// For (5, 5) the order is (4,5) W, (4,4) NW, (5,4) N, (6,4) NE, (6,5) E, (6,6) SE, (5,6)
        /// S, (4,6) SW. Coordinates are not clamped, so (0, 0) yields neighbours such as (-1, -1).
        /// </summary>
        protected override IEnumerable<NeighbourRelation> GenerateNeighborPositions(IntVector2D position)
        {
            yield return new NeighbourRelation(new IntVector2D(position.X - 1, position.Y), DirectionType.West);
            yield return new NeighbourRelation(new IntVector2D(position.X - 1, position.Y - 1), DirectionType.NorthWest);
            yield return new NeighbourRelation(new IntVector2D(position.X, position.Y - 1), DirectionType.North);
            yield return new NeighbourRelation(new IntVector2D(position.X + 1, position.Y - 1), DirectionType.NorthEast);
            yield return new NeighbourRelation(new IntVector2D(position.X + 1, position.Y), DirectionType.East);
            yield return new NeighbourRelation(new IntVector2D(position.X + 1, position.Y + 1), DirectionType.SouthEast);
            yield return new NeighbourRelation(new IntVector2D(position.X, position.Y + 1), DirectionType.South);
            yield return new NeighbourRelation(new IntVector2D(position.X - 1, position.Y + 1), DirectionType.SouthWest);
        }
    }
}
