/*
 * Scores a candidate cell by the fraction of the agent's other allies that would be in line of
 * sight from it, giving a value from 0 to 1.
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
    /// The share of the agent's allies in line of sight from the cell.
    /// </summary>
    public class AllyVisiblityActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // The agent itself is excluded, so it never counts as its own visible ally. With no
            // other allies the score is 0, which avoids a division by zero.
            var others = context.AllAllySnapshots.Where(a => a.Entity != context.AIAgent.Entity).ToList();
            if (others.Count == 0)
            {
                return 0f;
            }
            // The viewer stands at the candidate cell with the agent's own height, while allies
            // are placed at their logical positions with default height. For example, 2 of 4
            // allies visible scores 0.5.
            var seer = new LosEntity(position, EntityHeight.FromEntityRoot(context.AIAgent.Entity));
            var lineOfSight = context.Gameworld.LineOfSightEvaluator;
            return others.Count(a => lineOfSight.Evaluate(seer, LosEntity.FromPositionWithDefaultHeight(a.LogicalPosition))) / (float)others.Count;
        }
    }
}
