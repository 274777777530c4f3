/*
 * Scores a cell 1 when the map's concealment covers the agent there from at least one direction,
 * and 0 otherwise. The cell test is a separate internal static method, so other code in the
 * assembly can call it without an assessment instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    /// <summary>
    /// Scores 1 for cells whose map concealment hides the agent in some direction (bushes, shadows), and 0 for open cells.
    /// </summary>
    public class ConcealedPositionActivityAssessment : AnActivityAssessment
    {
        internal static bool IsConcealedCell(IActivityAssessmentContext context, IntVector2D position)
        {
            var grid = context.Gameworld.RuntimeGrid;
            // Off-grid positions count as open, so the grid is never indexed with them.
            if (!grid.IsPositionOnGrid(position))
            {
                return false;
            }
            var cell = grid[position];
            var concealment = context.Gameworld.ConcealmentSystem;
            // Every DirectionType value is tried, and Any stops at the first concealing direction,
            // so there is at most one map check per direction.
            return Enum.GetValues(typeof(DirectionType)).Cast<DirectionType>()
                       .Any(direction => concealment.IsConcealedOnMapAtPosition(context.AIAgent.Entity, cell, direction));
        }

        protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
        {
            return IsConcealedCell(context, position) ? 1f : 0f;
        }
    }
}
