/*
 * Reuses the concealment test of ConcealedPositionActivityAssessment and inverts it, so the two
 * assessments always give opposite scores for the same cell.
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
    /// The opposite of ConcealedPositionActivityAssessment: 1 for open cells, 0 for concealed ones.
    /// </summary>
    public class OpenPositionActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            // Activity and target are ignored; only the cell decides.
            return ConcealedPositionActivityAssessment.IsConcealedCell(context, position) ? 0f : 1f;
        }
    }
}
