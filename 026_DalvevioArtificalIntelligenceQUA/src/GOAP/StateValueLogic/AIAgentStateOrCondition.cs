/*
 * Combines child state conditions with logical OR. Evaluate is true when any entry in Conditions
 * is true for the agent state, and ToString wraps each child in parentheses and joins them with
 * OR, such as "(a) OR (b)".
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Logic;
using System.Linq;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    public class AIAgentStateOrCondition : AnAIAgentStateCondition
    {
        public AIAgentStateOrCondition(AnAIAgentStateCondition condition)
            : base(condition)
        {}

        public AIAgentStateOrCondition(params AnAIAgentStateCondition[] conditions)
          : base(conditions)
        {
        }

        public AIAgentStateOrCondition(params AnAIAgentStateValueCondition[] conditions)
            : base()
        {
            // Each value condition is wrapped so it can be evaluated alongside the boolean
            // conditions held in Conditions.
            foreach (var c in conditions)
                Conditions.Add(new AIAgentStateValueToAgentStateCondition(c));
        }

        public override bool Evaluate(AIAgentState context)
        {
            // Any stops at the first true child, and with no children it returns false, the
            // opposite of the AND version.
            return Conditions.Any((a) => a.Evaluate(context));
        }

        public override string ToString()
        {
            return string.Join(" OR ", Conditions.Select((a) => string.Format("({0})", a.ToString())).ToArray());
        }
    }
}
