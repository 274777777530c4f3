/*
 * Assembles an AIAgentGoal with chained calls, each of which changes this one builder and returns
 * it. Goal values come from the base AnAIGoalValueBuilder: its PreConditions list becomes the
 * goal's AgentGoalValues, marked NoHint. The With...Precondition methods instead gather state
 * conditions in mAgentStateConditions, and Build joins them into one AND condition as the goal's
 * PreCondition. The new WithGoalValue variants cast the base result to this type, so a chain keeps
 * access to the methods declared here.
 */
using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentGoalBuilder : AnAIGoalValueBuilder
    {
        private readonly int mId;
        private readonly IAIAgent mAIAgent;
        private string mName;
        private int mPriority;

        /// <summary>
        /// Build ANDs every entry, and each WithPreconditionsOR call adds a single OR entry.
        /// Example: WithPreconditions(a, b) then WithPreconditionsOR(c, d) yields a AND b AND (c OR
        /// d). With no entries, the AND has no operands.
        /// </summary>
        private readonly System.Collections.Generic.List<AnAIAgentStateCondition> mAgentStateConditions =
            new System.Collections.Generic.List<AnAIAgentStateCondition>();

        public AIAgentGoalBuilder(int id, IAIAgent aiAgent)
        {
            mAIAgent = aiAgent;
            mId = id;
            mName = "<UNNAMEDGOAL>";
            mPriority = 0;
            
        }

        public AIAgentGoalBuilder WithName(String name)
        {
            mName = name;
            return this;
        }

        public AIAgentGoalBuilder WithPriority(int priority)
        {
            mPriority = priority;
            return this;
        }

        public new AIAgentGoalBuilder WithGoalValue(AnAIAgentStateValueCondition condition)
        {
            return (AIAgentGoalBuilder)base.WithGoalValue(condition);
        }
        
        public new AIAgentGoalBuilder WithGoalValueNeverSatisfied()
        {
            return (AIAgentGoalBuilder)base.WithGoalValueNeverSatisfied();
        }
        
        public new AIAgentGoalBuilder WithGoalValueAlwaysSatisfied()
        {
            return (AIAgentGoalBuilder)base.WithGoalValueAlwaysSatisfied();
        }

        public AIAgentGoalBuilder WithPreconditionsOR(params AnAIAgentStateValueCondition[] agentStateValueConditions)
        {
            // Each value condition is wrapped in AIAgentStateValueToAgentStateCondition so it fits
            // the state-condition list. This OR variant groups all wrappers into one entry, while
            // WithPreconditions adds them separately.
            var agentStateConditions =
                agentStateValueConditions.ToList().ConvertAll<AnAIAgentStateCondition>(
                    (AnAIAgentStateValueCondition a) => new AIAgentStateValueToAgentStateCondition(a)
                );
            
            mAgentStateConditions.Add(new AIAgentStateOrCondition(agentStateConditions.ToArray()));
            return this;
        }
        
        public AIAgentGoalBuilder WithPreconditions(params AnAIAgentStateValueCondition[] agentStateValueConditions)
        {
            var agentStateConditions =
                agentStateValueConditions.ToList().ConvertAll<AnAIAgentStateCondition>(
                    (AnAIAgentStateValueCondition a) => new AIAgentStateValueToAgentStateCondition(a)
                );
            
            mAgentStateConditions.AddRange(agentStateConditions);
            return this;
        }

        public AIAgentGoalBuilder WithPreconditionsOR(params AnAIAgentStateCondition[] agentStateConditions)
        {
            mAgentStateConditions.Add(new AIAgentStateOrCondition(agentStateConditions));
            return this;
        }
        
        public AIAgentGoalBuilder WithPreconditions(params AnAIAgentStateCondition[] agentStateConditions)
        {
            mAgentStateConditions.AddRange(agentStateConditions);
            return this;
        }

        public AIAgentGoalBuilder WithPrecondition(AnAIAgentStateCondition agentStateCondition)
        {
            mAgentStateConditions.Add(agentStateCondition);
            return this;
        }
        
        public AIAgentGoalBuilder WithPrecondition(AnAIAgentStateValueCondition agentStateValueCondition, string hint = "")
        {
            // The hint is written onto the caller's condition object, and the default replaces any
            // hint already set on it.
            agentStateValueCondition.Hint = hint;
            mAgentStateConditions.Add(new AIAgentStateValueToAgentStateCondition(agentStateValueCondition));
            return this;
        }

        public AIAgentGoal Build()
        {
            // The agent is only checked here, so a null agent passed to the constructor is noticed
            // only when Build runs.
            if (mAIAgent == null)
            {
                throw new ArgumentNullException($"{nameof(AIAgentGoalBuilder)}.{nameof(Build)}(): GoalDefinition of {mName} and ID {mId} was not supplied with an AIAgent!");
            }
            // Each call creates new goal value objects and a new AND condition, but the condition
            // objects are shared with the builder and with goals built earlier.
            AIAgentGoal buildAgentGoal = new AIAgentGoal(mId, mAIAgent)
            {
                Name = mName,
                Priority = mPriority,
                AgentGoalValues = PreConditions.ConvertAll<AIAgentGoalValue>(a => new AIAgentGoalValue{Condition = a, AgentGoalValueHint = AgentGoalValueHint.NoHint}),
                PreCondition = new AIAgentStateAndCondition(mAgentStateConditions.ToArray()),
            };

            return buildAgentGoal;

        }
    }
}
