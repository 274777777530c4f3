/*
 * Supplies the eight-cell neighborhood of a grid position, orthogonal and diagonal, to the
 * ANeighborhood base.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class OmniNeighborhood : ANeighborhood
    {
        /// <summary>
        /// Yields the eight neighbors lazily, going clockwise from West. North is Y - 1 and South
        /// is Y + 1, so Y grows southward and X grows eastward. For position (3, 3) the first two
        /// results are (2, 3) West and (2, 2) NorthWest. No bounds check is made here, so a cell on
        /// the grid edge yields coordinates outside the grid.
        /// </summary>
        protected override IEnumerable<NeighborPosition> GenerateNeighborPositions(IntVector2D position)
        {
            yield return new NeighborPosition(new IntVector2D(position.X - 1, position.Y), DirectionType.West);
            yield return new NeighborPosition(new IntVector2D(position.X - 1, position.Y - 1), DirectionType.NorthWest);
            yield return new NeighborPosition(new IntVector2D(position.X, position.Y - 1), DirectionType.North);
            yield return new NeighborPosition(new IntVector2D(position.X + 1, position.Y - 1), DirectionType.NorthEast);
            yield return new NeighborPosition(new IntVector2D(position.X + 1, position.Y), DirectionType.East);
            yield return new NeighborPosition(new IntVector2D(position.X + 1, position.Y + 1), DirectionType.SouthEast);
            yield return new NeighborPosition(new IntVector2D(position.X, position.Y + 1), DirectionType.South);
            yield return new NeighborPosition(new IntVector2D(position.X - 1, position.Y + 1), DirectionType.SouthWest);
        }
    }
}
