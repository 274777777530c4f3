/*
 * Entity condition that holds when source and target both carry a control component and the two
 * player IDs are equal; if either entity lacks the component, it fails.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions
{
    public class TargetIsControlledBySamePlayerCondition : AnEntityCondition
    {
        public TargetIsControlledBySamePlayerCondition()
        {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (!context.Source.TryGetComponent(out ControlComponent csc))
                return false;
            if (!context.Target.TryGetComponent(out ControlComponent ctc))
                return false;
            // Both missing-component cases have already returned false, so two uncontrolled
            // entities never match each other.
            return csc.PlayerId == ctc.PlayerId;
        }
    }
}
