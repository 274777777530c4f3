/*
 * Computes a field of view for an entity from an origin, a direction and a range. When omitted,
 * angle and sideStepAngle default to 0.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface IFieldOfViewCalculator
    {
        FovResult ComputeFov(Entity entity, IntVector2D origin, IntVector2D direction, int range, int angle = 0, int sideStepAngle = 0);
    }
}
