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
    /// Prefers cells at least MinimumDistance away from where the agent stands, so a move is worth its cost.
    /// </summary>
    public class MinimumDistanceToCurrentPositionAssessment : AMinimumDistanceActivityAssessment
    {
        protected override List<IntVector2D> GetTargetPositions(IActivityAssessmentContext context)
        {
            return new List<IntVector2D> { context.AIAgent.GridPosition };
        }
    }
}
