/*
 * Planner utilities that do nothing: no actions are offered, no state is a solution or equivalent
 * to another, every action costs 1, no solution is processed and no agent state is returned.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner {
	internal class ActionPlannerNullUtilities : IActionPlannerUtilities {
		public List<IActionPlannerAction> GetActions(IActionPlannerState parentState) {
			return new List<IActionPlannerAction>();
		}

		public bool IsSolutionFound(IActionPlannerState currentState) {
			return false;
		}

		public int Heuristic(IActionPlannerAction action) {
			return 1;
		}

		public bool AreStatesEquivalent(IActionPlannerState state, IActionPlannerState otherState) {
			return false;
		}

		public void ProcessSolution(bool success, List<IActionPlannerAction> solutionActions, ref AIActionPlannerSolution actionPlannerSolution) {
		}

		public AIAgentState GetAgentState() {
			return null;
		}

		/// <summary>
		/// Neither limit is ever set, so both read 0.
		/// </summary>
		public int MaxIterations { get; }
		public int MaxPathLength { get; }
	}
}
