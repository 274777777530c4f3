using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Passes when the target is dead or in shock. The target is not null-checked.
    /// </summary>
    public class TargetDeadOrInShockCondition : AnEntityCondition
    {
        /// <summary>
        /// Checks whether the target entity is dead or in shock.
        /// </summary>
        /// <param name="context">Parameters representing the state of the calculation.</param>
        /// <returns>True if the target entity is dead or in shock, otherwise false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.Target.IsAgentDeadOrInShock();
        }
    }
}
