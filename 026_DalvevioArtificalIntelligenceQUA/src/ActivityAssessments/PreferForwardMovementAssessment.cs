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
    /// Prefers moves that close in on where the agent is heading (the nearest known enemy, else the centre of its squad command's area): the distance gained over the sprint range, from -1 to 1.
    /// </summary>
    public class PreferForwardMovementAssessment : AnActivityAssessment
    {
        /// <summary>
        /// Where forward leads, or the invalid vector when the agent has nowhere to head.
        /// </summary>
        internal static IntVector2D GetHeading(IActivityAssessmentContext context)
        {
            var nearest = context.KnownEnemySnapshots.OrderBy(a => a.LogicalPosition.DistanceToSquared(context.AIAgent.GridPosition)).FirstOrDefault();
            if (nearest != null)
            {
                return nearest.LogicalPosition;
            }
            var squad = context.AIAgent.AISquad;
            if (squad != null && squad.CurrentCommand != null && squad.CurrentCommand.AreaOfInterest != null)
            {
                return squad.CurrentCommand.AreaOfInterest.CenterOfGravity;
            }
            return IntVector2D.InvalidVector;
        }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var heading = GetHeading(context);
            if (heading == IntVector2D.InvalidVector)
            {
                return 0f;
            }
            float gained = context.AIAgent.GridPosition.DistanceTo(heading) - position.DistanceTo(heading);
            float range = Math.Max(1f, context.GetEffectiveSprintRange());
            return MathExtensions.Clamp(gained / range, -1f, 1f);
        }
    }
}
