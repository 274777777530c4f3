/*
 * Scores a cell by the chance-to-hit penalty its cover gives against whichever known enemy or
 * neutral stands nearest to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Rates a cell by the cover it gives against the single known enemy or neutral closest to it.
    /// </summary>
    public class CoverAgainstClosestEnemyOrNeutralActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // Squared distance picks the same nearest observer as true distance without a square
            // root. OrderBy is stable and enemies come first in the concatenation, so when an
            // enemy and a neutral are equally near, the enemy is chosen.
            var observers = context.KnownEnemySnapshots.Concat(context.KnownNeutralSnapshots).Select(a => a.LogicalPosition).OrderBy(a => a.DistanceToSquared(position)).Take(1).ToList();
            if (observers.Count == 0)
            {
                // With no known enemies or neutrals the score is 0.
                return 0f;
            }
            var coverSystem = context.Gameworld.CoverSystem;
            // The CTHPenalty is returned as it is, without scaling.
            return coverSystem.DetermineCover(observers[0], position, context.AIAgent.Entity).CTHPenalty;
        }
    }
}
