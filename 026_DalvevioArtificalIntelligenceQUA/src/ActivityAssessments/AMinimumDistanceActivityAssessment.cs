/*
 * Base for assessments that score a candidate position by its distance to the nearest of the
 * target positions a subclass supplies, measured against MinimumDistance.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public abstract class AMinimumDistanceActivityAssessment : AnActivityAssessment
    {
        public int MinimumDistance { get; set; }

        protected abstract List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context);
        
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = GetTargetPositions(context);

            // No targets gives a neutral score of 0.
            if (!targetPositions.Any())
            {
                return 0;
            }
            
            // 100 caps the nearest distance: if every target is farther, 100 is used.
            float nearestDistance = 100;

            foreach (IntVector2D t in targetPositions)
            {
                float distance = position.CalculateCustomDistance(t);

                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                }
            }
            
            // Equals (nearest − MinimumDistance) / 2 clamped to [−1, 1]. With MinimumDistance 4,
            // nearest 2 gives −1, nearest 5 gives 0.5, and nearest 8 gives 2, clamped to 1.
            return MathExtensions.Clamp((MinimumDistance - nearestDistance) * -0.5f, -1f, 1f);
        }
    }
}
