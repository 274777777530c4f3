/*
 * Base for fluent goal builders: subclasses chain the protected With methods, each of which
 * appends one condition to PreConditions and returns the same builder.
 */
using System.Collections.Generic;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public abstract class AnAIGoalValueBuilder
    {
        protected readonly List<AnAIAgentStateValueCondition> DynamicPreConditions = new List<AnAIAgentStateValueCondition>();
        protected readonly List<AnAIAgentStateValueCondition> PreConditions = new List<AnAIAgentStateValueCondition>();

        protected AnAIGoalValueBuilder WithGoalValue(AnAIAgentStateValueCondition condition)
        {
            PreConditions.Add(condition);
            return this;
        }

        protected AnAIGoalValueBuilder WithGoalValueNeverSatisfied()
        {
            // The Never and Always conditions give a goal an entry that can never, or will always,
            // count as met.
            PreConditions.Add(new AIAgentStateValueNever());
            return this;
        }

        protected AnAIGoalValueBuilder WithGoalValueAlwaysSatisfied()
        {
            PreConditions.Add(new AIAgentStateValueAlways());
            return this;
        }
    }
}
