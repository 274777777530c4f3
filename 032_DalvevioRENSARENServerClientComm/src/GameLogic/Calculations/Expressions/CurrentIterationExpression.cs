/*
 * Calculation node that returns the current iteration counter of the calculation parameters; the
 * type constraint guarantees that CurrentIteration exists.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Parts;

    public class CurrentIterationExpression<TParameters> : ACalculationExpression<int, TParameters> where TParameters : ICalculationParameters {

        [UsedImplicitly]
        public CurrentIterationExpression() {
        }

        public override int Evaluate(TParameters parameter) {
            return parameter.CurrentIteration;
        }
    }
}
