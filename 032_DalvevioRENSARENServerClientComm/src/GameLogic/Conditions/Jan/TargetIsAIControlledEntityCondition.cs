using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the target of an activity is AI controlled
    /// </summary>
    public class TargetIsAIControlledEntityCondition : AnEntityCondition {
        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            ControlComponent controlComponent;
            // A target with no control component counts as not AI controlled.
            if (!entityCalculationParameters.Target.TryGetComponent(out controlComponent)) {
                return false;
            }

            return controlComponent.IsAIControlled;
        }
    }
}
