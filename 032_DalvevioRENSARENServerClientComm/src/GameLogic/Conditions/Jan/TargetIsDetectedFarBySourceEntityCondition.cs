/*
 * Passes when the target appears in the VisibleAgentsFar collection of the source's
 * DetectionComponent. A null target, or a source without that component, fails.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class TargetIsDetectedFarBySourceEntityCondition : AnEntityCondition {
        [UsedImplicitly]
        public TargetIsDetectedFarBySourceEntityCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            // Checked first, so a null target never reaches the detection lookup.
            if (entityCalculationParameters.Target == null) {
                return false;
            }

            DetectionComponent detectionComponent;

            // Only VisibleAgentsFar is searched; the component's other detection lists are not
            // consulted.
            if (entityCalculationParameters.Source.TryGetComponent(out detectionComponent)) {
                if (detectionComponent.VisibleAgentsFar.Contains(entityCalculationParameters.Target)) {
                    return true;
                }
            }

            return false;
        }
    }
}
