/*
 * Checks a set of goal values against an agent's state values and reports whether all of them are
 * satisfied, optionally sorting each one into a met or an unmet dictionary. The AIAgentState
 * overload forwards the state's value list to the list overload.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using System;
using System.Collections.Generic;

using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public static class ConditionListExtensions
    {
        public static bool ConditionsMet(this IEnumerable<AIAgentGoalValue> self
            , AIAgentState agentState
            , Dictionary<AIAgentGoalValue, AIAgentStateValue> metConditions
            , Dictionary<AIAgentGoalValue, AIAgentStateValue> unmetConditions)
        {
            return self.ConditionsMet(agentState.AgentStateValues, metConditions, unmetConditions);
		}

        public static bool ConditionsMet(this IEnumerable<AIAgentGoalValue> self
            , List<AIAgentStateValue> agentStateValues
            , Dictionary<AIAgentGoalValue, AIAgentStateValue> metConditions
            , Dictionary<AIAgentGoalValue, AIAgentStateValue> unmetConditions)
        {
            var preFetchedGoalValues = self.ToArray();
            if (preFetchedGoalValues == null)
                throw new ArgumentNullException(nameof(ConditionListExtensions) + "." + nameof(ConditionsMet) + "(): <this> is null.");

			// An empty condition set is met trivially.
			if (preFetchedGoalValues.IsEmpty())
				return true;

            var metAll = true;

            foreach (var preCondition in preFetchedGoalValues)
            {
                // Matches on the state value definition. When no state value has that definition,
                // foundValue is null and the condition counts as unmet.
                var foundValue = agentStateValues.FirstOrDefault(b => b.AIAgentStateValueDefinition ==
                                                                      preCondition.AIAgentStateValueDefinition);
                var copiedValue = foundValue.Copy();

                if (foundValue                 != null &&
					preCondition.IsSatisfiedBy(foundValue))
                {
                    // Either dictionary may be null. Keys are assigned rather than added, so a
                    // repeated condition overwrites its earlier entry.
                    if (metConditions != null)
                        metConditions[preCondition] = copiedValue;
                }
                else
                {
					metAll = false;
					// Without an unmet dictionary there is nothing more to record, so the first
					// failing condition ends the loop. With one, every condition is visited.
					if (unmetConditions == null)
						break;

					unmetConditions[preCondition] = copiedValue;
				}
            }

			return metAll;
        }
    }
}
