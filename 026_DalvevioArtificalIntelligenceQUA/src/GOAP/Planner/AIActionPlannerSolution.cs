/*
 * Holds the result of a planning run: the actions in Plan, their count, and whether planning
 * succeeded.
 */
using System.Collections.Generic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
	public class AIActionPlannerSolution {
		public List<IActionPlannerAction> Plan { get; } = new List<IActionPlannerAction>();
		public int ActionCount => Plan.Count;

		public bool Success { get; set; }
	}
}
