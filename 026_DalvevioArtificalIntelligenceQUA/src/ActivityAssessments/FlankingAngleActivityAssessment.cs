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
    /// Rates a move by the angle it opens around the enemy (the target, else the nearest known enemy) between the agent's current cell and the new one: 0 for no change of angle, 1 for the opposite side.
    /// </summary>
    public class FlankingAngleActivityAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            IntVector2D enemyPosition;
            if (target != null && target != context.AIAgent.Entity)
            {
                enemyPosition = target.GetAgentGridPosition();
            }
            else
            {
                var nearest = context.KnownEnemySnapshots.OrderBy(a => a.LogicalPosition.DistanceToSquared(position)).FirstOrDefault();
                if (nearest == null)
                {
                    return 0f;
                }
                enemyPosition = nearest.LogicalPosition;
            }
            Vector2D fromCurrent = context.AIAgent.GridPosition.ToVector2D() - enemyPosition.ToVector2D();
            Vector2D fromNew = position.ToVector2D() - enemyPosition.ToVector2D();
            if (fromCurrent == Vector2D.Zero || fromNew == Vector2D.Zero)
            {
                return 0f;
            }
            float cosine = MathExtensions.Clamp(Vector2D.DotProduct(Vector2D.Normalized(fromCurrent), Vector2D.Normalized(fromNew)), -1f, 1f);
            return (float)(Math.Acos(cosine) / Math.PI);
        }
    }
}
