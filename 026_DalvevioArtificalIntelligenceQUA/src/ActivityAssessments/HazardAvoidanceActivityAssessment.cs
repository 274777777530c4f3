using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Pathfinding;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Keeps agents out of hazards: -1 for a cell where an entity carries a hazard (fire, gas), 1 for a safe cell, so as a mandatory check it rules hazardous cells out.
    /// </summary>
    public class HazardAvoidanceActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var grid = context.Gameworld.RuntimeGrid;
            if (!grid.IsPositionOnGrid(position))
            {
                return 0f;
            }
            bool hazardous = grid[position].Entities.Any(a => a.GetComponents<HazardComponent>().Any());
            return hazardous ? -1f : 1f;
        }
    }
}
