/*
 * Target provider that points an activity at every ally other than the agent itself, taken from
 * the context's ally snapshots.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class AlliesActivityAssessmentTargetPositionProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            // Valid only if at least one ally snapshot belongs to an entity other than the agent;
            // the answer is cached under "TargetPositionValid" for the rest of this context.
            return context[activityAssessment].CreateOrGet("TargetPositionValid", () =>
            {
                return context.AllAllySnapshots.Any(a => a.Entity != context.AIAgent.Entity);
            });
        }


        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            // First() needs a non-empty list, which holds when VerifyTarget returned true for the
            // same snapshots.
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            ActivityAssessmentCache activityCache = context.GetActivityAssessmentCache(activityAssessment);
            List<IntVector2D> seekPositions;
            // The list is built once per context and cached under "TargetPositions", with
            // positions in snapshot order: allies at (1,2) and (4,4) give [(1,2), (4,4)].
            if (!activityCache.Get("TargetPositions", out seekPositions))
            {
                seekPositions = context.AllAllySnapshots.Where(a => a.Entity != context.AIAgent.Entity)
                    .Select(a => a.Entity.GetAgentGridPosition()).ToList();
                activityCache.CreateNotNull("TargetPositions", seekPositions);
            }

            return seekPositions;
        }
    }
}
