/*
 * Target provider that sends the agent to its assigned guard point: the target is valid whenever
 * the agent has a guard point, and both position methods return that point's position directly,
 * without caching.
 */
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class AssignedGuardPointActivityAssesmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            // Evaluated fresh on every call, since nothing is cached here.
            return context.AIAgent.GuardPoint != null;
        }


        /// <summary>
        /// Expects GuardPoint to be set, as VerifyTarget confirms; GetTargetPositions has the same
        /// precondition and wraps the single position in a new list.
        /// </summary>
        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            return context.AIAgent.GuardPoint.Position;
        }


        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = new List<IntVector2D>();
            targetPositions.Add(context.AIAgent.GuardPoint.Position);
            return targetPositions;
        }
    }
}
