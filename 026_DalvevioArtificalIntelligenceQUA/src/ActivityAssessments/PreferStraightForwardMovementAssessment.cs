/*
 * Scores a move by the cosine between the step from the agent's grid position to the cell and the
 * direction from that position to the heading given by PreferForwardMovementAssessment.GetHeading,
 * so results run from -1 for straight away to 1 for straight towards.
 */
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
    /// Prefers moves straight towards where the agent is heading (see PreferForwardMovementAssessment): the cosine between the move and the heading.
    /// </summary>
    public class PreferStraightForwardMovementAssessment : AnActivityAssessment
    {
        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            var heading = PreferForwardMovementAssessment.GetHeading(context);
            Vector2D movement = position.ToVector2D() - context.AIAgent.GridPosition.ToVector2D();
            Vector2D towards = heading.ToVector2D() - context.AIAgent.GridPosition.ToVector2D();
            // A missing heading is InvalidVector; a zero step (the agent's own cell) or a heading
            // equal to the agent's position cannot be normalized. All three cases score 0.
            if (heading == IntVector2D.InvalidVector || movement == Vector2D.Zero || towards == Vector2D.Zero)
            {
                return 0f;
            }
            // Example: a heading due east and a diagonal step north-east give about 0.71.
            return Vector2D.DotProduct(Vector2D.Normalized(movement), Vector2D.Normalized(towards));
        }
    }
}
