/*
 * Checks one configurable status value for being at its maximum, and lets an entity pass if it has
 * no status value container or lacks that value. The entity overload examines the context's
 * target; the activity overload examines the source.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    /// <summary>
    /// Is true if the agent's `StatusValue` is at its maximum or the agent has no such status value
    /// </summary>
    public class IsStatusValueAtItsMaximumCondition : AnEntityCondition, ISourceCondition, ICondition<ActivityParameters>
    {
        public int StatusValue { get; set; }

        [UsedImplicitly]
        public IsStatusValueAtItsMaximumCondition() : base() {}

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            // The checks short-circuit from left to right, so the indexer is only read once TryGet
            // has found the value.
            return !entityCalculationParameters.Target.TryGetComponent(out StatusValueContainer container) ||
                   !container.TryGet(StatusValue, out _) || container[StatusValue].IsAtMaximum;
        }

        public bool IsFulfilledBy(ActivityParameters context)
        {
            return !context.Source.TryGetComponent(out StatusValueContainer container) ||
                   !container.TryGet(StatusValue, out _) || container[StatusValue].IsAtMaximum;
        }
    }
}
