/*
 * Finds the positions of living, conscious agents whose team is the map authority, so an activity
 * assessment can target them. VerifyTarget and GetTargetPositions run the same filter,
 * IsAliveAndConsciousAuthority, over all agent snapshots. Each hands its result to the
 * assessment's cache under its own key. GetTargetPosition takes the nearest entry of the sorted
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class AuthorityActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {
        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // True when at least one snapshot passes the filter that GetTargetPositions uses, so
            // the list that GetTargetPosition reads has an entry.
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositionValid", () =>
            {
                return context.AllSnapshots.Where(IsAliveAndConsciousAuthority).Any();
            });
        }

        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            // First throws when no snapshot passes the authority filter.
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity, Entity target, IntVector2D position)
        {
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositions", () =>
            {
                var agentPosition = context.AIAgent.GridPosition;
                return context.AllSnapshots
                    .Where(IsAliveAndConsciousAuthority)
                    .OrderBy(a => agentPosition.DistanceToSquared(a.LogicalPosition))
                    .Select(a => a.LogicalPosition)
                    .ToList();
            });
        }

        private bool IsAliveAndConsciousAuthority(IAgentSnapshot agentSnapshot)
        {
            if (agentSnapshot.Entity.IsAgentDeadOrDespawnedOrUnconscious())
                return false;

            TeamComponent teamComponent;
            // An entity without a TeamComponent never counts as an authority.
            if (!agentSnapshot.Entity.TryGetComponent(out teamComponent))
                return false;

            return teamComponent.Team.IsMapAuthority;
        }
    }
}
