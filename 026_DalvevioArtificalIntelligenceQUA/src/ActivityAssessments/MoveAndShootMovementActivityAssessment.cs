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
    /// Prefers cells from which a known enemy is in sight and that leave actions to shoot: 1 for such a cell in walk range (or sprint range with UseSprint), less IncrementMalus for every cell moved; 0 otherwise.
    /// </summary>
    public class MoveAndShootMovementActivityAssessment : AnActivityAssessment
    {
        public bool UseSprint { get; set; }
        public float IncrementMalus { get; set; }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            bool inRange = UseSprint ? context.IsWithinSprintRange(position) : context.IsWithinWalkRange(position);
            if (!inRange)
            {
                return 0f;
            }
            var shooter = new LosEntity(position, EntityHeight.FromEntityRoot(context.AIAgent.Entity));
            var lineOfSight = context.Gameworld.LineOfSightEvaluator;
            if (!context.KnownEnemySnapshots.Any(a => lineOfSight.Evaluate(shooter, LosEntity.FromPositionWithDefaultHeight(a.LogicalPosition))))
            {
                return 0f;
            }
            return Math.Max(0f, 1f - IncrementMalus * context.AIAgent.GridPosition.DistanceTo(position));
        }
    }
}
