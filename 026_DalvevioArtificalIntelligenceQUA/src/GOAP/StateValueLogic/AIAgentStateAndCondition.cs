/*
 * Combines child state conditions with logical AND. Evaluate is true only when every entry in
 * Conditions is true for the agent state, and ToString wraps each child in parentheses and joins
 * them with AND, such as "(a) AND (b)".
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Logic;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateAndCondition : AnAIAgentStateCondition
    {
        public AIAgentStateAndCondition(AnAIAgentStateCondition condition)
            : base(condition)
        {}

        public AIAgentStateAndCondition(params AnAIAgentStateCondition[] conditions)
          : base(conditions)
        {
        }

        /// <summary>
        /// Value conditions are wrapped in AIAgentStateValueToAgentStateCondition so they can sit
        /// in the same list as boolean state conditions.
        /// </summary>
        public AIAgentStateAndCondition(params AnAIAgentStateValueCondition[] conditions)
            : base()
        {
            foreach (var c in conditions)
                Conditions.Add(new AIAgentStateValueToAgentStateCondition(c));
        }

        public override bool Evaluate(AIAgentState context)
        {
            // All stops at the first false child, and with no children it returns true.
            return Conditions.All((a) => a.Evaluate(context));
        }

        public override string ToString()
        {
            return string.Join(" AND ", Conditions.Select((a) => string.Format("({0})", a.ToString())).ToArray());
        }
    }
}
