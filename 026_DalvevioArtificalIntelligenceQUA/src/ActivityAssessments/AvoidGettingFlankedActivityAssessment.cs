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
    /// The share of the known enemies the agent would have any cover against at the cell; an enemy it has none against could shoot it from the flank.
    /// </summary>
    public class AvoidGettingFlankedActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var enemies = context.KnownEnemySnapshots;
            if (enemies.Count == 0)
            {
                return 0f;
            }
            var coverSystem = context.Gameworld.CoverSystem;
            return enemies.Count(a => coverSystem.DetermineCover(a.LogicalPosition, position, context.AIAgent.Entity).CTHPenalty > 0f) / (float)enemies.Count;
        }
    }
}
