/*
 * Targets the last known positions of enemies that are currently invisible, nearest to the agent
 * first. A record counts only if it is no older than MaximumAge and has an investigatable type.
 * VerifyTarget applies the same two filters, and GetTargetPosition takes the head of the list.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class LastKnownPositionsActivityAssessmentTargetPositionProvider : AnActivityAssessmentTargetPositionProvider
    {
        /// <summary>
        /// Inclusive age limit, in the units that GetAge returns. Left unset it is 0, which keeps
        /// only records of age 0 or less.
        /// </summary>
        public int MaximumAge { get; set; }

        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositionValid", () =>
            {
                return context.InvisibleEnemySnapshots.Any(a =>
                    a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes) &&
                     !(a.LastKnownPosition.GetAge() > MaximumAge));
            });
        }

        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // First throws when no record passes both filters.
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context[activityAssessment].CreateOrGet("TargetPositions", () =>
            {
                var agentPosition = context.AIAgent.GridPosition;
                return context.InvisibleEnemySnapshots
                    .Where(a => a.HasLastKnownPosition(PointOfInterestManagementExtensions.sInvestigatableLastKnownPositionTypes))
                    .Where(a => !(a.LastKnownPosition.GetAge() > MaximumAge))
                    .Select(b => b.LastKnownPosition.Position).ToList()
                    .OrderBy(a => a.DistanceToSquared(agentPosition))
                    .ToList();
            });
        }
    }
}
