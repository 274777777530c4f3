/*
 * Passes when the target's status value with ID StatusValueID is strictly below Value, counting a
 * missing value as 0; for example 3 against Value 3 fails.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    public class StatusValueSmallerThanCondition : AnEntityCondition {
        public int StatusValueID { get; set; }

        public int Value { get; set; }

        [UsedImplicitly]
        public StatusValueSmallerThanCondition() {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            return entityCalculationParameters.Target.GetStatusValueOrDefault(StatusValueID, 0) < Value;
        }
    }
}
