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
    /// Rates an area attack on the cell by whom it hits in the cell and its eight neighbours: +1 for every enemy, -1 for every ally. Catching the agent itself is only worth it with at least SuicideJustificationFactor enemies hit, otherwise it costs UnjustifiedSuicideMalus more.
    /// </summary>
    public class MultiTargetActivityAssessment : AnActivityAssessment
    {
        public float SuicideJustificationFactor { get; set; } = 3f;
        public float UnjustifiedSuicideMalus { get; set; } = 3f;

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            Func<IntVector2D, bool> inBlast = p => Math.Abs(p.X - position.X) <= 1 && Math.Abs(p.Y - position.Y) <= 1;
            int enemiesHit = context.KnownEnemySnapshots.Count(a => inBlast(a.LogicalPosition));
            int alliesHit = context.AllAllySnapshots.Count(a => a.Entity != context.AIAgent.Entity && inBlast(a.LogicalPosition));
            float score = enemiesHit - alliesHit;
            if (inBlast(context.AIAgent.GridPosition) && enemiesHit < SuicideJustificationFactor)
            {
                score -= UnjustifiedSuicideMalus;
            }
            return score;
        }
    }
}
