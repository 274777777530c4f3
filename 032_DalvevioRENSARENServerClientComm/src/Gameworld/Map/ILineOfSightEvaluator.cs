/*
 * Answers line-of-sight queries between LosEntity endpoints. The plain boolean check defaults its
 * range to int.MaxValue, which is effectively unlimited. A directional check returns a detailed
 * result, and a further variant also considers side stepping. It can build sight parameters for an
 * entity and test whether one position is within a view cone of another.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ILineOfSightEvaluator
    {
        bool Evaluate(LosEntity start, LosEntity end, int viewRange = int.MaxValue);

        ILineOfSightResult Evaluate(LosEntity startEntity, LosEntity endEntity, IntVector2D viewDirection, int viewRange, int angle = 0);

        ILineOfSightResult EvaluateWithSideStepping(LosEntity startEntity, LosEntity endEntity, IntVector2D viewDirection, int viewRange, int angle = 0, int sideStepAngle = 0);

        EntitySightParameters GetParameters(Entity entity);

        bool IsInViewAngle(IntVector2D start, IntVector2D end, IntVector2D viewDirection, int coneAngle);
    }
}
