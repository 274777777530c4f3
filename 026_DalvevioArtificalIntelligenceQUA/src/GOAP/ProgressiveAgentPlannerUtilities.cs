/*
 * Forward planner helper. From a parent goal it builds one candidate action per definition in the
 * agent's role pool and applies that definition's effects to the action's goal state. It keeps
 * only the candidates that stay valid and remain within distance of the goal. ProcessSolution then
 * numbers the found actions and appends them to the plan.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.Core.Compatibility.Functional;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
	public class ProgressiveAgentPlannerUtilities : AnAgentPlannerUtilitiesBase
	{
        /// <summary>
        /// Allows 1000 iterations, five times the base limit.
        /// </summary>
        override public int MaxIterations { get; } = MAX_ITERATIONS * 5;

        public ProgressiveAgentPlannerUtilities(IAIAgent aiAgent) : base(aiAgent)
		{
		}

        public override List<IActionPlannerAction> GetActions(IActionPlannerState parentState)
        {
            var parentGoal = parentState as AIAgentGoal;
            var actions = new List<IActionPlannerAction>();
			foreach (var definition in AIAgentActionDefinitions.GetRoleActionPool(this.AIAgent.CurrentRole))
            {
                // Definitions without tags are never offered as actions.
                if (definition.AgentActionTags.IsEmpty())
                    continue;
				
				if (!this.PreconditionsMet(parentGoal, definition))
                    continue;

                var action = new AIAgentAction(definition, parentGoal);
                ApplyEffects(action);

                var newGoal = (action.State as AIAgentGoal);
                if (!newGoal.IsValid())
                    continue;

                // Candidates whose resulting distance is 100000 or more are dropped.
                if (newGoal.GetDistance() >= 100000)
                {
                    continue;
                }

				actions.Add(action);
            }

            return actions;
        }

        private bool PreconditionsMet(AIAgentGoal parentGoal, AIAgentActionDefinition agentActionDefinition)
        {
            // Passing null for both dictionaries makes the check stop at the first unmet
            // precondition.
            return agentActionDefinition
                .PreConditions
                .ToList()
            .ConditionsMet(parentGoal.AgentStateValues, null, null);
        }

        private void ApplyEffects(AIAgentAction agentAction)
        {
            foreach (var stateValue in agentAction.Goal.AgentStateValues)
            {
                // Every effect on the same definition is applied in turn to the current value, so
                // a later effect sees the result of an earlier one.
                agentAction.Definition
                           .Effects
                           .Where(a => a.AIAgentStateValueDefinition == stateValue.AIAgentStateValueDefinition)
                           .Apply(a => stateValue.Value = a.Apply(stateValue));
            }
            
        }

        public override void ProcessSolution(bool success, List<IActionPlannerAction> solutionActions, ref AIActionPlannerSolution actionPlannerSolution)
		{
			actionPlannerSolution.Success = success;

			var solutionActionsCount = solutionActions.Count;
			// Indexes count down from the list length: with three actions, the first gets 3, the
			// second 2 and the last 1.
			solutionActions.Apply(a => a.Index = solutionActionsCount - solutionActions.IndexOf(a));
			actionPlannerSolution.Plan.AddMany(solutionActions);
		}
	}
}
