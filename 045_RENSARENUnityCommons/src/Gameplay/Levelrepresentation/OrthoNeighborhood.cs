/*
 * Supplies the four-cell orthogonal neighborhood of a grid position to the ANeighborhood base,
 * leaving out diagonals.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class OrthoNeighborhood : ANeighborhood
    {
        /// <summary>
        /// Yields West, North, East and South in that order, with North at Y - 1; for (3, 3) the
        /// results are (2, 3), (3, 2), (4, 3) and (3, 4).
        /// </summary>
        protected override IEnumerable<NeighborPosition> GenerateNeighborPositions(IntVector2D position)
        {
            yield return new NeighborPosition(new IntVector2D(position.X - 1, position.Y), DirectionType.West);
            yield return new NeighborPosition(new IntVector2D(position.X, position.Y - 1), DirectionType.North);
            yield return new NeighborPosition(new IntVector2D(position.X + 1, position.Y), DirectionType.East);
            yield return new NeighborPosition(new IntVector2D(position.X, position.Y + 1), DirectionType.South);
        }
    }
}
