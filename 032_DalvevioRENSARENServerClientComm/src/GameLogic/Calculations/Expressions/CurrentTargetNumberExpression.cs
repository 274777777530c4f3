/*
 * Calculation node that returns the current target number, which only entity-based calculation
 * parameters can supply.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Parts;

    public class CurrentTargetNumberExpression<TParameters> : ACalculationExpression<int, TParameters> where TParameters : ICalculationParameters {

        [UsedImplicitly]
        public CurrentTargetNumberExpression() {
        }

        public override int Evaluate(TParameters parameter) {
            EntityCalculationParameters parameters = parameter as EntityCalculationParameters;
            // Any other parameter type, or null, yields int.MinValue instead of throwing, a value
            // far outside any ordinary count.
            if (parameters == null) {
                return int.MinValue;
            }

            return parameters.CurrentTargetNumber();
        }
    }
}
