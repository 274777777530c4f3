/*
 * Computes the grid cells an entity can see. Ray end points are taken from a midpoint circle of
 * the given radius around the origin. If the angle is greater than zero, end points outside the
 * view cone are dropped. A line-of-sight ray is cast to each remaining end point, and the cells
 * the evaluator reports along it are collected. Side-step views reuse the same end points and are
 * then merged by FovResult.Compute.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class FieldOfViewCalculator : IFieldOfViewCalculator
    {
        private readonly IConeEvaluator mConeEvaluator;
        private readonly ILineOfSightEvaluator_Fov mLosEvaluator;
        private readonly ISideStepEvaluator mSideStepEvaluator;

        public FieldOfViewCalculator(ILineOfSightEvaluator_Fov losEvaluator, IConeEvaluator coneEvaluator, ISideStepEvaluator sideStepEvaluator)
        {
            mSideStepEvaluator = sideStepEvaluator;
            mLosEvaluator = losEvaluator;
            mConeEvaluator = coneEvaluator;
        }

        /// <summary>
        /// An angle of 0 turns off cone filtering, so rays go to the whole circle. The origin is
        /// added directly, so it is visible even if no ray reports it.
        /// </summary>
        public FovResult ComputeFov(Entity entity, IntVector2D origin, IntVector2D direction, int range, int angle = 0, int sideStepAngle = 0)
        {
            var endPositions = MidpointCircle.GetPositions(origin, range);

            var sideStepResults = new List<SideStepResult>();
            var result = new FovResult {SideStepResults = sideStepResults};

            result.NormalFov.Add(origin);
            CalcArea(endPositions, origin, direction, angle, result.NormalFov);
            // Each side-step entry casts its own rays from its own position and direction into a
            // new set, filtered by sideStepAngle.
            foreach (var c in result.SideStepResults)
            {
                CalcArea(endPositions, c.Position, c.ViewDirection, sideStepAngle, result.NewSideStepFov());
            }

            result.Compute();
            return result;
        }

        /// <summary>
        /// Returns a copy of referenceSet with every position outside the cone removed, except the
        /// origin. The original set is not changed.
        /// </summary>
        private HashSet<IntVector2D> CalcArea(IntVector2D origin, IntVector2D direction, int coneAngle, HashSet<IntVector2D> referenceSet)
        {
            var result = new HashSet<IntVector2D>(referenceSet);

            var hasCone = coneAngle > 0;
            if (mConeEvaluator != null & hasCone)
            {
                result.RemoveAll(position => position != origin && !mConeEvaluator.IsInsideOfCone(origin, direction, coneAngle, position));
            }

            return result;
        }

        private void CalcArea(IEnumerable<IntVector2D> endPositions, IntVector2D origin, IntVector2D direction, int coneAngle, HashSet<IntVector2D> result)
        {
            var hasCone = coneAngle > 0;
            foreach (var endPosition in endPositions)
            {
                if (mConeEvaluator != null && hasCone)
                {
                    if (!mConeEvaluator.IsInsideOfCone(origin, direction, coneAngle, endPosition))
                    {
                        continue;
                    }
                }

                AddPositionsFromLineOfSight(origin, endPosition, result);
            }
        }

        /// <summary>
        /// Adds every cell in the evaluator's first-hit link list to globalResult. A null link list
        /// adds nothing, and so does an empty one.
        /// </summary>
        private HashSet<IntVector2D> AddPositionsFromLineOfSight(IntVector2D from, IntVector2D to, HashSet<IntVector2D> globalResult)
        {
            var losResult = mLosEvaluator.EvaluateFirstHit(from, to);
            if (losResult.Links == null)
            {
                return globalResult;
            }

            var lastPosition = from;
            var result = new HashSet<IntVector2D>();
            for (var i = 0; i < losResult.Links.Count; i++)
            {
                lastPosition = losResult.Links[i].Cell.Position;
                result.Add(lastPosition);
            }

            globalResult.AddMany(result);

            return globalResult;
        }
    }
}
