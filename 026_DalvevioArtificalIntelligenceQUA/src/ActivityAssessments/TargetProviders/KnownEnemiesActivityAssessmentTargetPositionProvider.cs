/*
 * Targets the last known positions of known enemies, nearest to the agent first. Only snapshots
 * whose last known position has one of the investigatable types from
 * PointOfInterestManagementExtensions count, both in VerifyTarget and in GetTargetPositions. A
 * true VerifyTarget therefore means the list has a head for GetTargetPosition.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class KnownEnemiesActivityAssessmentTargetPositionProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositionValid", () =>
            {
                return context.KnownEnemySnapshots.Any(a =>
                    a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes));
            });
        }

        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // First throws when no known enemy has an investigatable last known position.
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context[activityAssessment].CreateOrGet("TargetPositions", () =>
            {
                var agentPosition = context.AIAgent.GridPosition;
                return context.KnownEnemySnapshots
                    .Where(a => a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes))
                    .Select(b => b.LastKnownPosition.Position).ToList()
                    .OrderBy(a => a.DistanceToSquared(agentPosition))
                    .ToList();
            });
        }
    }
}
