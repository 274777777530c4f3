/*
 * Target provider that aims an activity at the nearest living, conscious entity whose team is the
 * map authority. VerifyTarget caches whether any such snapshot exists, and GetTargetPositions
 * caches a one-element list holding the closest one's logical position; GetTargetPosition returns
 * the first entry of that list.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.TargetProviders
{
    public class ClosestAuthorityActivityAssessmentTargetProvider : AnActivityAssessmentTargetPositionProvider
    {

        public override bool VerifyTarget(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositionValid", () =>
            {
                return context.AllSnapshots.Where(a => this.IsAliveAndConsciousAuthority(a)).Any();
            });
        }


        public override IntVector2D GetTargetPosition(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            return GetTargetPositions(activityAssessment, context, activity, target, position).First();
        }

        public override List<IntVector2D> GetTargetPositions(AnActivityAssessment activityAssessment, IActivityAssessmentContext context, AIAgentActivity activity,
            Entity target, IntVector2D position)
        {
            // Computed once per context, so later calls return the cached list even if the
            // snapshots change; First() needs VerifyTarget to have found at least one authority.
            return context.GetActivityAssessmentCache(activityAssessment).CreateOrGet("TargetPositions", () =>
            {
                IntVector2D agentPosition = context.AIAgent.GridPosition;

                // Squared distance orders candidates the same way as true distance without taking
                // a square root: with the agent at (0,0), authorities at (3,4) and (1,1) score 25
                // and 2, so (1,1) is chosen.
                IntVector2D closestAliveAuthority = context.AllSnapshots.Where(a => this.IsAliveAndConsciousAuthority(a))
                    .OrderBy(a => a.LogicalPosition.DistanceToSquared(agentPosition)).
                Select(a => a.LogicalPosition).First();

                return new List<IntVector2D>(){closestAliveAuthority};
            });
        }

        /// <summary>
        /// Rejects dead, despawned or unconscious entities and entities without a TeamComponent
        /// before checking the team's IsMapAuthority flag.
        /// </summary>
        private bool IsAliveAndConsciousAuthority(IAgentSnapshot agentSnapshot)
        {
            if (agentSnapshot.Entity.IsAgentDeadOrDespawnedOrUnconscious())
            {
                return false;
            }

            TeamComponent teamComponent;
            if (!agentSnapshot.Entity.TryGetComponent(out teamComponent))
            {
                return false;
            }

            return teamComponent.Team.IsMapAuthority;
        }
    }
}
