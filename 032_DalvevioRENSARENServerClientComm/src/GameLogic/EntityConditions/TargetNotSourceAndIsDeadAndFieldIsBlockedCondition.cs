using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    /// <summary>
    /// Condition to check if the target entity is not the source, is dead, and the field it is on is blocked.
    /// </summary>
    public class TargetNotSourceAndIsDeadAndFieldIsBlockedCondition : AnEntityCondition
    {
        /// <summary>
        /// Despite the name, the check below uses unconsciousness and not death.
        /// </summary>
        public TargetNotSourceAndIsDeadAndFieldIsBlockedCondition()
        {
        }

        /// <summary>
        /// Evaluates whether the target entity is not the source, is dead, and the field it is on is blocked.
        /// </summary>
        /// <param name="context">The parameters used for evaluation.</param>
        /// <returns>True if the target entity is not the source, is dead, and the field it is on is blocked; otherwise, false.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // Check if the target entity is the source
            if (context.Source == context.Target)
                return false;

            // Check if the target entity is unconscious
            if (!context.Target.IsAgentUnconscious())
                return false;

            // Check if the field is blocked
            return context.GameworldInstance.RuntimeGrid[context.Target.GetAgentGridPosition()].IsBlocked;
        }
    }
}
