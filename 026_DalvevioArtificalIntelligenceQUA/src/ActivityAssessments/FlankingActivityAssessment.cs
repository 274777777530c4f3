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
    /// Rates a cell by how exposed the known enemies are to shots from it: 1 minus the average cover they have against the cell.
    /// </summary>
    public class FlankingActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var enemies = context.KnownEnemySnapshots.Where(a => a.Entity != null).ToList();
            if (enemies.Count == 0)
            {
                return 0f;
            }
            var coverSystem = context.Gameworld.CoverSystem;
            return 1f - enemies.Average(a => coverSystem.DetermineCover(position, a.LogicalPosition, a.Entity).CTHPenalty);
        }
    }
}
