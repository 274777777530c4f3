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
    /// Rates a cell by its distance to the nearest known enemy: 0 on the enemy, rising to 1 at OptimalDistance and beyond. Without known enemies every cell scores 0.
    /// </summary>
    public class EnemyAvoidanceActivityAssessment : AnActivityAssessment
    {
        public float OptimalDistance { get; set; } = 8f;

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var enemies = context.KnownEnemySnapshots;
            if (!enemies.Any())
            {
                return 0f;
            }
            float nearest = enemies.Min(a => position.CalculateCustomDistance(a.LogicalPosition));
            return OptimalDistance <= 0f ? 1f : Math.Min(1f, nearest / OptimalDistance);
        }
    }
}
