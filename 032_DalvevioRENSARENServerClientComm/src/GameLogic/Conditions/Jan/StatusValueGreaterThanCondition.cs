/*
 * Takes the target's status value with ID StatusValueID, or 0 when it is missing, and requires it
 * to be strictly above Value; for example 5 against Value 5 fails, while 6 passes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if a status value is greater than the specified value
    /// </summary>
    public class StatusValueGreaterThanCondition : AnEntityCondition {
        public int StatusValueID { get; set; }

        public int Value { get; set; }

        [UsedImplicitly]
        public StatusValueGreaterThanCondition() {
        }

        public override bool IsFulfilledBy(EntityCalculationParameters entityCalculationParameters) {
            return entityCalculationParameters.Target.GetStatusValueOrDefault(StatusValueID, 0) > Value;
        }
    }
}
