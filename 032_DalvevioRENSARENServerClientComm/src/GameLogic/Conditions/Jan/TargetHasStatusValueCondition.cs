/*
 * Passes when the target has a StatusValueContainer holding an entry with StatusValueId whose
 * value is at least MinimumValue. A missing container or a missing entry fails, so even
 * MinimumValue 0 requires the value to exist.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class TargetHasStatusValueCondition : AnEntityCondition {
        public int StatusValueId { get; set; }
        public int MinimumValue { get; set; }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            Entity target = entityCalculationParameters.Target;
            StatusValueContainer container;

            if (target.TryGetComponent(out container)) {
                StatusValue value;
                if (!container.TryGet(StatusValueId, out value)) {
                    return false;
                }

                // The bound is inclusive: a value of 3 with MinimumValue 3 passes.
                return value.Value >= MinimumValue;
            }

            return false;
        }
    }
}
