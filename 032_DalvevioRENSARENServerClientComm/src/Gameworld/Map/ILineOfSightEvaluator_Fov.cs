/*
 * Position-based line-of-sight checks for field-of-view work. The boolean check defaults its float
 * range to float.MaxValue. First-hit evaluations, with and without side stepping, return a
 * LineOfSightResult. GetGrid gives access to the IRuntimeGrid being queried.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ILineOfSightEvaluator_Fov
    {
        bool Evaluate(IntVector2D startPosition, IntVector2D endPosition, float viewRange = float.MaxValue);

        LineOfSightResult EvaluateFirstHit(IntVector2D startPosition, IntVector2D endPosition);

        LineOfSightResult EvaluateFirstHitWithSideStepping(IntVector2D startPosition, IntVector2D endPosition);

        IRuntimeGrid GetGrid();
    }
}
