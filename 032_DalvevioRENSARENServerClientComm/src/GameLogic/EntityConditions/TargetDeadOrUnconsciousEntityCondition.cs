using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetDeadOrUnconsciousEntityCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetDeadOrUnconsciousEntityCondition()
        {
        }

        /// <summary>
        /// Returns whether the entity is either dead or unconscious.
        /// </summary>
        /// <param name="context">Context of the performing entity</param>
        /// <returns>True if the target entity is either dead or unconscious.</returns>
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            // A null target returns false instead of throwing.
            return context.Target != null && (context.Target.IsAgentDead() || context.Target.IsAgentUnconscious());
        }
    }
}
