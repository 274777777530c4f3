/*
 * Feeds the base optimal-distance assessment with the grid positions of the other squad members
 * and leaves the configured optimal distance unchanged.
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
    /// Keeps the agent at OptimalDistance from every other member of its squad, the leader included.
    /// </summary>
    public class OptimalDistanceAllSquadMembersActivityAssessment : AnOptimalDistanceActivityAssessment
    {
        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            if (context.AIAgent.AISquad == null)
            {
                // An agent without a squad gets an empty list, so there is no one to keep distance
                // from.
                return new List<IntVector2D>();
            }
            // Members are compared by entity, which leaves the agent itself out.
            return context.AIAgent.AISquad.Where(a => a.Entity != context.AIAgent.Entity).Select(a => a.GridPosition).ToList();
        }

        protected override float AdjustOptimalDistance(float originalOptimalDistance, IActivityAssessmentContext context)
        {
            // Returns the configured value as is; nothing depends on the squad.
            return originalOptimalDistance;
        }
    }
}
