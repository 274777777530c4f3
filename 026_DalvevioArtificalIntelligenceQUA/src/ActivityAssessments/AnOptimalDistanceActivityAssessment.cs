using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Scores a position by how close its distance to the targets comes to OptimalDistance:
    /// 1 right at the optimal distance, falling by 1 per optimal distance of deviation, clamped to
    /// -1, averaged over all targets. Subclasses supply the targets and may adjust the optimum.
    /// </summary>
    public abstract class AnOptimalDistanceActivityAssessment : AnActivityAssessment
    {
        public float OptimalDistance { get; set; }

        protected abstract List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context);

        protected abstract float AdjustOptimalDistance(float originalOptimalDistance, IActivityAssessmentContext context);

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = GetTargetPositions(context);

            if (!targetPositions.Any())
            {
                // A neutral score when there are no targets.
                return 0;
            }

            float optimalDistance = AdjustOptimalDistance(OptimalDistance, context);
            // An optimum below one cell would make every deviation huge, so one cell is the scale
            // at least. With optimum 4, distance 4 scores 1, distance 6 or 2 scores 0.5.
            float scale = Math.Max(optimalDistance, 1f);

            return targetPositions.Average(t =>
            {
                float deviation = Math.Abs(position.CalculateCustomDistance(t) - optimalDistance);
                return Math.Max(-1f, 1f - deviation / scale);
            });
        }
    }
}
