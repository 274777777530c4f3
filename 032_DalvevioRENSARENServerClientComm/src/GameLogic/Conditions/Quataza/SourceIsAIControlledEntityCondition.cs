/*
 * Entity condition that checks the source entity, not the target, for AI control through its
 * ControlComponent.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class SourceIsAIControlledEntityCondition : AnEntityCondition
    {
        public SourceIsAIControlledEntityCondition() { }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters)
        {
            ControlComponent controlComponent;
            // A source without a ControlComponent counts as not AI controlled.
            if (!entityCalculationParameters.Source.TryGetComponent(out controlComponent))
            {
                return false;
            }

            return controlComponent.IsAIControlled;
        }
    }
}
