/*
 * Passes when the target is the entity that the source's CurrentSelectedItemComponent currently
 * holds, compared with ==. A source without that component fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class TargetIsEquippedItemCondition : AnEntityCondition {
        public TargetIsEquippedItemCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            // The selection is read from Source, not ExecutingEntity; the two can differ within
            // one activity.
            Entity source = entityCalculationParameters.Source;

            CurrentSelectedItemComponent currentSelectedItemComponent;
            if (source.TryGetComponent(out currentSelectedItemComponent)) {
                if (currentSelectedItemComponent.Entity == entityCalculationParameters.Target) {
                    return true;
                }
            }

            return false;
        }
    }
}
