/*
 * Entity condition that passes when IsAgentInShock reports the target agent as in shock; a null
 * target fails instead of being queried.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public class TargetIsInShockCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Target == null)
                return false;

            return context.Target.IsAgentInShock();
        }
    }
}
