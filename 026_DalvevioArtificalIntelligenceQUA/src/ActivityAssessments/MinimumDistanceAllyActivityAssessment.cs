/*
 * Feeds the base minimum-distance assessment with the logical positions of all ally snapshots
 * except the agent's own, so the agent is never asked to keep distance from itself.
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
    /// Keeps the agent at least MinimumDistance away from its allies.
    /// </summary>
    public class MinimumDistanceAllyActivityAssessment : AMinimumDistanceActivityAssessment
    {
        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            // Gives an empty list when the agent has no other allies.
            return context.AllAllySnapshots.Where(a => a.Entity != context.AIAgent.Entity).Select(a => a.LogicalPosition).ToList();
        }
    }
}
