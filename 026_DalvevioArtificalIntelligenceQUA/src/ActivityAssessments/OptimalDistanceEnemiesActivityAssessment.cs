/*
 * Scores a cell by how closely its distance to each known enemy matches OptimalDistance, weighting
 * a shortfall and an excess by separate multipliers, and averages the per-enemy scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Keeps the agent at OptimalDistance from the known enemies. Being too close costs CloseRangeMultiplier times the deviation, too far FarRangeMultiplier times.
    /// </summary>
    public class OptimalDistanceEnemiesActivityAssessment : AnOptimalDistanceActivityAssessment
    {
        /// <summary>
        /// Both multipliers default to 1, which treats being too close and being too far alike.
        /// </summary>
        public float CloseRangeMultiplier { get; set; } = 1f;
        public float FarRangeMultiplier { get; set; } = 1f;

        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            return context.KnownEnemySnapshots.Select(a => a.LogicalPosition).ToList();
        }

        protected override float AdjustOptimalDistance(float originalOptimalDistance, IActivityAssessmentContext context)
        {
            return originalOptimalDistance;
        }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = GetTargetPositions(context);
            if (!targetPositions.Any())
            {
                // No known enemies scores 0, which also keeps Average from running on an empty
                // list.
                return 0;
            }
            float optimalDistance = AdjustOptimalDistance(OptimalDistance, context);
            // The scale is at least 1, so an optimal distance of 0 or below never divides by zero.
            float scale = Math.Max(optimalDistance, 1f);
            return targetPositions.Average(t =>
            {
                float distance = position.CalculateCustomDistance(t);
                float deviation = distance < optimalDistance
                    ? (optimalDistance - distance) * CloseRangeMultiplier
                    : (distance - optimalDistance) * FarRangeMultiplier;
                // Each enemy scores 1 at the optimal distance, drops linearly with the weighted
                // deviation and is clamped at -1. Example: optimal 10, distance 6 and
                // CloseRangeMultiplier 2 give deviation 8 and score 1 - 8 / 10 = 0.2.
                return Math.Max(-1f, 1f - deviation / scale);
            });
        }
    }
}
