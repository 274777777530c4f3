using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Follows the path to the closest target position: the furthest cell of that path the agent can reach this turn scores FurthestStepWeight, the reachable cells before it OnPathWeight (rising along the path with UseIncrementalWeights), every other cell 0.
    /// </summary>
    public class PathBasedActivityAssessment : ATargetPositionActivityAssessment
    {
        public float FurthestStepWeight { get; set; } = 1f;
        public float OnPathWeight { get; set; } = 0.75f;
        public bool UseSprintRange { get; set; }
        public bool UseIncrementalWeights { get; set; }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            if (!ActivityAssessmentTargetPositionProvider.VerifyTarget(this, context, agentActivity, target, position))
            {
                return 0f;
            }
            var reachableSteps = GetReachableSteps(context, agentActivity, target, position);
            int index = reachableSteps.IndexOf(position);
            if (index < 0)
            {
                return 0f;
            }
            if (index == reachableSteps.Count - 1)
            {
                return FurthestStepWeight;
            }
            return UseIncrementalWeights ? OnPathWeight * (index + 1) / reachableSteps.Count : OnPathWeight;
        }

        /// <summary>
        /// The path cells the agent reaches this turn, kept for the turn so the path is searched
        /// once rather than for every cell rated.
        /// </summary>
        List<IntVector2D> GetReachableSteps(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var cache = context.GetActivityAssessmentCache(this);
            return cache.CreateOrGet(AIConstants.ActivityAssessmentCacheTags.FURTHESTREACHABLESTEP_CACHETAG, () =>
            {
                IntVector2D start = context.AIAgent.GridPosition;
                var targetPositions = ActivityAssessmentTargetPositionProvider.GetTargetPositions(this, context, agentActivity, target, position).ToList();
                if (targetPositions.Count == 0)
                {
                    return new List<IntVector2D>();
                }
                IntVector2D closest = targetPositions.OrderBy(a => a.DistanceToSquared(start)).First();
                List<PathResultEntry> path = context.GetPath(closest, false);
                return path.Select(a => a.Position)
                           .Where(a => a != start)
                           .TakeWhile(a => UseSprintRange ? context.IsWithinSprintRange(a) : context.IsWithinWalkRange(a))
                           .ToList();
            });
        }
    }
}
