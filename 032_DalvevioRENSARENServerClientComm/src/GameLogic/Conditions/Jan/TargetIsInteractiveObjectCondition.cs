/*
 * An entity condition that passes when the target reports itself as an interactive object through
 * IsInteractiveObject.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetIsInteractiveObjectCondition : AnEntityCondition
    {
        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            return context.Target.IsInteractiveObject();
        }
    }
}
