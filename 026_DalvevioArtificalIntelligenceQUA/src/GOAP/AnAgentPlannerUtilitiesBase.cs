/*
 * Base for planner helpers that treat every planner state as an AIAgentGoal and read the agent's
 * state through the agent passed to the constructor. Heuristic, AreStatesEquivalent and
 * IsSolutionFound cast their arguments to AIAgentGoal and work from its distance and goal values.
 * Subclasses supply GetActions and ProcessSolution. Search limits come from MaxPathLength (5) and
 * MaxIterations (200), which subclasses may override.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using System;
using System.Collections.Generic;
using System.Linq;
using  Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public abstract class AnAgentPlannerUtilitiesBase : IActionPlannerUtilities
	{
		protected const int MAX_PATH_LENGTH = 5;

        public virtual int MaxPathLength { get; } = MAX_PATH_LENGTH;

        protected const int MAX_ITERATIONS = 200;
		public virtual int MaxIterations { get; } = MAX_ITERATIONS;

		protected readonly IAIAgent AIAgent;

		public AnAgentPlannerUtilitiesBase(IAIAgent aiAgent)
		{
			this.AIAgent = aiAgent;
		}

        public int Heuristic(IActionPlannerAction action)
        {
	        // Scales the goal distance by 100 and truncates toward zero, so a distance of 0.257
	        // gives 25. The cast assumes the action's state is an AIAgentGoal.
	        return (int)(((action as AIAgentAction).State as AIAgentGoal).GetDistance() * 100);
        }

        public bool AreStatesEquivalent(IActionPlannerState state, IActionPlannerState otherState)
        {
            var goal      = state      as AIAgentGoal;
            var otherGoal = otherState as AIAgentGoal;
            // Differing counts end the check early. Otherwise equality is tested in both
            // directions, so each goal must match the other.
            if (goal.AgentGoalValues.Count != otherGoal.AgentGoalValues.Count)
            {
                return false;
            }

            return otherGoal.IsEqualTo(goal) && goal.IsEqualTo(otherGoal);
        }

        public AIAgentState GetAgentState()
		{
			return this.AIAgent.AIAgentStateController.AIAgentState;
		}

		public abstract List<IActionPlannerAction> GetActions(IActionPlannerState parentState);

		public virtual bool IsSolutionFound(IActionPlannerState currentState)
		{
			// A goal counts as reached when its distance is zero or below.
			return (currentState as AIAgentGoal).GetDistance() <= 0;
		}

		public abstract void ProcessSolution(bool                          success
		                                   , List<IActionPlannerAction>    solutionActions
		                                   , ref AIActionPlannerSolution actionPlannerSolution);
	}
}
