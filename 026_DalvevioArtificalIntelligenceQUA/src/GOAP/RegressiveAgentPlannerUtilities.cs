/*
 * Supplies a backward planner with its search steps. Starting from a goal, GetActions offers
 * actions from the agent's current role pool whose effects bring some goal value closer. Each
 * action's sub-goal is formed by removing the goal values its effects satisfy and adding the
 * action's preconditions. Sub-goals that are invalid, or whose distance is 100000 or more, are
 * dropped. ProcessSolution copies the actions that were found into the solution and numbers each
 * one by its position.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.Core.Compatibility.Functional;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class RegressiveAgentPlannerUtilities : AnAgentPlannerUtilitiesBase
    {
        public RegressiveAgentPlannerUtilities(IAIAgent aiAgent) : base(aiAgent)
        {
        }

        public override List<IActionPlannerAction> GetActions(IActionPlannerState parentState)
        {
            // Search states here are expected to be AIAgentGoal instances; for any other type the
            // cast gives null.
            var aiAgentGoal = parentState as AIAgentGoal;

            aiAgentGoal.GetDistance(false);

            var agentActions = new List<IActionPlannerAction>();

            var actionPool = AIAgentActionDefinitions.GetRoleActionPool(AIAgent.CurrentRole);

            foreach (var agentActionDefinition in actionPool)
            {
                // Actions with no tags are never offered to the planner.
                if (agentActionDefinition.AgentActionTags.IsEmpty())
                    continue;

                // This cheap check runs before an action object is built: at least one effect must
                // reduce at least one goal value's distance.
                if (!IsActionApplicable(aiAgentGoal, agentActionDefinition))
                    continue;

                var agentAction = new AIAgentAction(agentActionDefinition, aiAgentGoal);

                // This rewrites the goal values of the new action's goal, and the sub-goal is then
                // read back through State.
                TestEffectsAndAddPrecondition(agentAction);

                var newAgentSubGoal = agentAction.State as AIAgentGoal;

                if (!newAgentSubGoal.IsValid())
                    continue;

                // A distance of 100000 or more counts as unreachable, so the action is skipped.
                if (newAgentSubGoal.GetDistance(false) >= 100000f)
                    continue;

                agentActions.Add(agentAction);
            }

            return agentActions;
        }

        /// <summary>
        /// For each goal value, applies the action's effects on the same definition to the current
        /// state value. The first effect that brings the distance to 0 or below marks that goal
        /// value as met. Met values are gathered first and removed only after the loop, so the list
        /// is not changed while it is being enumerated. Example: an effect whose result gives
        /// distance 0 removes that goal value, and any remaining effects are not checked.
        /// </summary>
        private void TestEffectsAndAddPrecondition(AIAgentAction agentAction)
        {
            var goalValuesToBeAddedAsPreconditions = new List<AIAgentGoalValue>();

            foreach (var aiAgentGoalValue in agentAction.Goal.AgentGoalValues)
            {
                // Single throws unless exactly one state value shares this goal value's
                // definition.
                var subjectValue = agentAction.Goal.AgentStateValues.Single(a => a.AIAgentStateValueDefinition == aiAgentGoalValue.AIAgentStateValueDefinition);

                aiAgentGoalValue.GetDistance(subjectValue);

                var appliedEffects = agentAction.Definition.Effects.Where(a => a.AIAgentStateValueDefinition == aiAgentGoalValue.AIAgentStateValueDefinition);

                foreach (var aiAgentStateValueEffect in appliedEffects)
                {
                    var subjectValueAfterEffectApplied = new AIAgentStateValue
                    {
                        Value = aiAgentStateValueEffect.Apply(subjectValue),
                        AIAgentStateValueDefinition = subjectValue.AIAgentStateValueDefinition,
                        AIAgent = AIAgent
                    };

                    //Dont move if we are already within the requested range
                    if (aiAgentGoalValue.GetDistance(subjectValueAfterEffectApplied) <= 0f)
                    {
                        goalValuesToBeAddedAsPreconditions.Add(aiAgentGoalValue);
                        break;
                    }
                }
            }

            goalValuesToBeAddedAsPreconditions.Apply(a =>
            {
                agentAction.Goal.AgentGoalValues.Remove(a);
            });

            // The action's preconditions become goal values of the sub-goal, so the next
            // regression step has to satisfy them.
            agentAction.Goal.AgentGoalValues.AddMany(agentAction.Definition.PreConditions);
        }

        /// <summary>
        /// Returns true as soon as any matching effect lowers the distance of any goal value, for
        /// example from 4 down to 1. A goal value with no matching state value ends the check with
        /// false, even if later goal values could still be improved.
        /// </summary>
        private bool IsActionApplicable(AIAgentGoal parentGoal, AIAgentActionDefinition agentActionDefinition)
        {
            foreach (var aiAgentGoalValue in parentGoal.AgentGoalValues)
            {
                var goalValue = parentGoal.AgentStateValues.FirstOrDefault(a => a.AIAgentStateValueDefinition == aiAgentGoalValue.AIAgentStateValueDefinition);

                if (goalValue == null)
                    return false;

                var oldDistanceToGoalValue = aiAgentGoalValue.GetDistance(goalValue);

                var appliedEffects = agentActionDefinition.Effects.Where(a => a.AIAgentStateValueDefinition == aiAgentGoalValue.AIAgentStateValueDefinition);

                foreach (var aiAgentStateValueEffect in appliedEffects)
                {
                    var newValue = new AIAgentStateValue();
                    newValue.Value = aiAgentStateValueEffect.Apply(goalValue);
                    newValue.AIAgentStateValueDefinition = goalValue.AIAgentStateValueDefinition;
                    newValue.AIAgent = AIAgent;

                    var newDistanceToGoalValue = aiAgentGoalValue.GetDistance(newValue);
                    if (newDistanceToGoalValue < oldDistanceToGoalValue)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void ProcessSolution(bool success, List<IActionPlannerAction> solutionActions, ref AIActionPlannerSolution actionPlannerSolution)
        {
            actionPlannerSolution.Success = success;

            // Each action's Index is set to its position in the solution order before the actions
            // are appended to the plan.
            solutionActions.Apply(a =>
            {
                a.Index = solutionActions.IndexOf(a);
            });

            actionPlannerSolution.Plan.AddMany(solutionActions);
        }
    }
}
