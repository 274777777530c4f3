/*
 * Immutable holder for one Vector2D position, which is set only through the constructor.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Locomotion
{
    public class EvaluatedPathPosition
    {
        public Vector2D Position { get; private set; }

        public EvaluatedPathPosition(Vector2D position)
        {
            Position = position;
        }
    }
}
