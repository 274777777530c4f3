/*
 * Pairs an integer grid position with the direction in which it lies as a neighbor; both values
 * are set once in the constructor and are read-only afterwards.
 */
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation
{
    public class NeighborPosition
    {
        public NeighborPosition(IntVector2D position, DirectionType direction)
        {
            Position = position;
            Direction = direction;
        }

        public IntVector2D Position { get; private set; }
        public DirectionType Direction { get; private set; }
    }
}
