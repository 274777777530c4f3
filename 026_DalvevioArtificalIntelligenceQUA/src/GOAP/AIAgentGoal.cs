/*
 * A goal is an agent state plus a list of goal values, which are conditions on state value
 * definitions, along with a priority and a precondition that is always true unless replaced.
 * FeedFromAgentState loads the values to measure. GetDistance then sums each condition's distance
 * over the matching state values, and IsEqualTo checks that another goal's state satisfies every
 * goal value. The copy constructor marks each copied goal value as Inherited, which
 * GetDistance(onlyInherited: true) uses to measure only those.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentGoal : AIAgentState, IActionPlannerState
    {
        /// <summary>
        /// GetDistance returns this as soon as any goal value has no state value with its
        /// definition, and the remaining goal values are not evaluated.
        /// </summary>
        public const float INVALID_DISTANCE = 100000.0f;
        
        public int ID { get; }
        public IAIAgent AIAgent { get; }
        public int Priority { get; set; }

        public List<AIAgentGoalValue> AgentGoalValues { get; set; } = new List<AIAgentGoalValue>();

        public AnAIAgentStateCondition PreCondition { get; set; } =
            new AIAgentStateStaticCondition(true);
        
        public AIAgentGoal(int id, IAIAgent aiAgent, String name = "<UNNAMED>")
        {
            ID = id;
            AIAgent = aiAgent;
            Name = name;
        }

        public AIAgentGoal(AIAgentGoal aiAgentGoal)
        {
            ID = aiAgentGoal.ID;
            AIAgent = aiAgentGoal.AIAgent;
            // Only the condition is carried over: each copy gets a new goal value object with hint
            // Inherited, while the condition objects stay shared with the source goal.
            AgentGoalValues = aiAgentGoal.AgentGoalValues.ConvertAll(a => { return new AIAgentGoalValue{Condition = a.Condition, AgentGoalValueHint = AgentGoalValueHint.Inherited};});
            AgentStateValues = aiAgentGoal.AgentStateValues.ConvertAll(a => { return a.Copy();});
            Name = aiAgentGoal.Name;
        }

        /// <summary>
        /// Every pair of goal values on the same definition must have mutually compatible
        /// conditions. The reference check skips comparing a value with itself, each pair is
        /// checked in both orders, and an empty list is valid.
        /// </summary>
        public bool IsValid()
        {
            foreach (AIAgentGoalValue goalValue in AgentGoalValues)
            {
                // Check if there are more then one conditions
                foreach (AIAgentGoalValue otherGoalValue in AgentGoalValues.Where(a => a.AIAgentStateValueDefinition == goalValue.AIAgentStateValueDefinition))
                {
                    // In That Case, they have to be compatible for the goal to be valid
                    if (goalValue != otherGoalValue && !goalValue.Condition.CompatibleTo(otherGoalValue.Condition, AIAgent))
                        return false;
                }
            }
            
            return true;
        }

        public void FeedFromAgentState(AIAgentState state)
        {
            // ToList gives this goal its own list, so later Clear or Add on it leaves the source
            // state's list alone, though the value objects are shared.
            AgentStateValues = state.AgentStateValues.ToList();
        }

        public void ClearValues()
        {
            AgentStateValues.Clear();
        }
        
        /// <summary>
        /// For each of this goal's values, at least one of the other goal's state values must have
        /// the same definition and evaluate to a distance of 0 or less. The other goal's goal
        /// values are ignored, so the check is one-way, and an empty AgentGoalValues returns true.
        /// </summary>
        public bool IsEqualTo(AIAgentGoal aiAgentGoal)
        {
            foreach (AIAgentGoalValue agentGoalValue in AgentGoalValues)
            {
                if (!aiAgentGoal.AgentStateValues.Any(agentGoalValue.IsSatisfiedBy))
                    return false;
            }
            return true;
        }
        
        public float GetDistance(bool onlyInherited = false)
        {
            float distance = 0f;
            foreach (AIAgentGoalValue agentGoalValue in onlyInherited ? AgentGoalValues.Where((AIAgentGoalValue agentGoalValue) => agentGoalValue.AgentGoalValueHint == AgentGoalValueHint.Inherited).ToList() : AgentGoalValues)
            {
                if (agentGoalValue.Condition == null)
                    throw new Exception("AgentGoalValue has no Condition. This is not supposed to be possible.");

                // Matching is by definition reference. If two state values share a definition,
                // both distances are added.
                var relevantValues = AgentStateValues.Where((AIAgentStateValue agentStateValue) => agentStateValue.AIAgentStateValueDefinition == agentGoalValue.AIAgentStateValueDefinition).ToList();
                if (relevantValues.IsEmpty())
                    return INVALID_DISTANCE;
                
                // Example: goal values A and B each match one state value, at distances 2 and 0.5,
                // giving 2.5. If B had no match, the result would be INVALID_DISTANCE whatever A
                // scored.
                float val = relevantValues.SumAotCompatible(a => agentGoalValue.GetDistance(a));
                distance += val;
                
            }

            return distance;
        }

        public override string ToString()
        {
            return $"AIAgentGoal [{Name}] Prio: {Priority} Values: {AgentGoalValues.Count}";
        }
    }
}
