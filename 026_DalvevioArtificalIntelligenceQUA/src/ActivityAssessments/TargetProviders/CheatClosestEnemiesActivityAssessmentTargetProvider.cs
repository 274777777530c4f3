/*
 * Lists the positions of all enemy snapshots in the context, nearest first, as targets for an
 * activity assessment. VerifyTarget only asks whether any enemy exists, and GetTargetPosition
 * takes the head of the list.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class CheatClosestEnemiesActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context.AllEnemySnapshots.Any();
        }

        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // First throws when there are no enemies, which is the case where VerifyTarget returns
            // false.
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context[activityAssessment].CreateOrGet("TargetPositions", () =>
            {
                return context.AllEnemySnapshots.ToList()
                    .OrderBy(a => a.LogicalPosition.DistanceToSquared(position))
                    .Select(a => a.LogicalPosition)
                    .ToList();
            });
        }
    }
}
