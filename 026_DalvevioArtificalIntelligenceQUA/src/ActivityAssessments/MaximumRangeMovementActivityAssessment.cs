/*
 * Scores a position 1 when reaching it costs as much as the costliest reachable cell, and 0 when
 * it costs less or its cell is unreachable.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using static Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.AIAgentAction;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
	public class MaximumRangeMovementActivityAssessment : AnActivityAssessment
	{
		#region Overrides of AnAbsoluteActivityAssessment

		protected override float GetAssessment(IActivityAssessmentContext context, AIAgentActivity agentActivity, Entity target, IntVector2D position)
		{
			var reachability = context.GetReachability(true);
			var gridCell = context.GetGridCellToPosition(position);
			if (!reachability.ContainsNodeFor(gridCell)) return 0f;
			// The descending sort followed by First yields the largest MovementCost among all
			// reachable cells.
			var bestOption = reachability.Values.OrderByDescending(a => a.MovementCost).ToList().First().MovementCost;
			// With a best cost of 6, any cell costing 5.5 or more scores 1.
			bestOption = bestOption - 0.5f; //small delta to handle floating point things
			return reachability[gridCell].MovementCost >= bestOption ? 1 : 0;
		}

		#endregion
	}
}
