/*
 * Holds the data for one planner action: a fixed cost, a name, tag requirements, roles, effects,
 * static and dynamic preconditions, and an assessment adapter. The constructor gives every
 * collection an empty instance and installs a default adapter, so a fresh definition can be filled
 * without null checks. ActivityContext and FallbackAction carry fsIgnore, so FullSerializer does
 * not write or read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using FullSerializer;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP
{
    public class AIAgentActionDefinition
    {
        public int StaticCost { get; set; }
        public string Name { get; set; }
        public Dictionary<AgentActionTag, bool> AgentActionTags { get; set; }

        public List<AIAgentRole> Roles { get; set; }
        
        public List<AIAgentStateValueEffect> Effects { get; set; }
        public List<AIAgentGoalValue> PreConditions { get; set; }
        public List<AIAgentGoalValue> DynamicPreConditions { get; set; }

        public ActivityAssessments.IActivityAssessmentAdapter AssessmentAdapter { get; set; }
        
        [fsIgnore]
        public AIDynamicTriggerActivityContext ActivityContext { get; set; } = new AIDynamicTriggerActivityContext();
        
        [fsIgnore]
        public AIAgentActionDefinition FallbackAction { get; set; }

        public AIAgentActionDefinition()
        {
            Name = "[UNNAMED ACTION DEFINITION]";
            AgentActionTags = new Dictionary<AgentActionTag, bool>();
            Roles = new List<AIAgentRole>();
            Effects = new List<AIAgentStateValueEffect>();
            PreConditions = new List<AIAgentGoalValue>();
            DynamicPreConditions = new List<AIAgentGoalValue>();
            AssessmentAdapter = new ActivityAssessments.Adapter.DefaultActivityAssessmentAdapter();
        }

        public override string ToString()
        {
            // Each tag is printed as its name, with "Not " added when mapped to false, so tags {A:
            // true, B: false} print as "A,Not B".
            string tagString = String.Join(",",AgentActionTags.Select(a => String.Format("{0}{1}", a.Value ? "" : "Not ", a.Key.Name)).ToArray());
            return String.Format("AIAgentActionDefinition [{0}] at Cost [{1}] Tags [{2}]",Name,StaticCost,tagString);
        }
    }
}
