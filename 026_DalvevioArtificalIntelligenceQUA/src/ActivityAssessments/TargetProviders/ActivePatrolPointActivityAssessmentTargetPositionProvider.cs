/*
 * Target provider that aims an activity at the agent's current patrol point. VerifyTarget looks
 * the point up through the agent context's patrol route helper and caches it under
 * "ActivePatrolPoint"; the target counts as valid only when the cached point is not null.
 * GetTargetPosition reads that cache rather than querying the helper again, so VerifyTarget must
 * run first for the same assessment and context.
 */
using System;
using System.Collections.Generic;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class ActivePatrolPointActivityAssessmentTargetPositionProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("ActivePatrolPoint", () =>
            {
                Entity agent = context.AIAgent.Entity;

                PatrolRouteHelper patrolRouteHelper = context.AIAgent.AIAgentContext.PatrolRouteHelper;
                // With no runtime route, null is cached and verification fails; because the value
                // is cached, later checks in this context give the same answer.
                if (patrolRouteHelper.RuntimePatrolRoute == null)
                {
                    return null;
                }

                PatrolRouteHelper.PatrolPoint activePatrolPoint = patrolRouteHelper.CurrentPatrolPoint;
                return activePatrolPoint;
            }) != null;
        }


        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            PatrolRouteHelper.PatrolPoint activePatrolPoint;
            if (!context.GetActivityAssessmentCache(activityAssessment)
                .Get("ActivePatrolPoint", out activePatrolPoint))
            {
                // Thrown when nothing is cached for this assessment, for example when VerifyTarget
                // has not run.
                throw new Exception(
                    "ActivePatrolPointActivityAssessmentTargetPositionProvider.GetTargetPositions(): Active Patrol Point was not cached!");
            }

            return activePatrolPoint.Position;
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            List<IntVector2D> targetPositions = new List<IntVector2D>();
            targetPositions.Add(this.GetTargetPosition(activityAssessment, context, activity, target, position));
            return targetPositions;
        }
    }
}
