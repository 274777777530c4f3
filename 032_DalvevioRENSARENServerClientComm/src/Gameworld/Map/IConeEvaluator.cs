/*
 * Tests whether a cell position lies inside a cone described by an origin, a direction vector and
 * an angle.
 */
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IConeEvaluator
    {
        bool IsInsideOfCone(IntVector2D origin, IntVector2D direction, float angle, IntVector2D position);
    }
}
