/*
 * Compares the candidate cell with the agent's current grid position; the activity and the target
 * play no part.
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
    /// Scores 1 for the cell the agent stands on and 0 for every other cell.
    /// </summary>
    public class OnlyOwnPositionActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // Only exact equality scores 1, so even a neighbouring cell scores 0.
            return position == context.AIAgent.GridPosition ? 1f : 0f;
        }
    }
}
