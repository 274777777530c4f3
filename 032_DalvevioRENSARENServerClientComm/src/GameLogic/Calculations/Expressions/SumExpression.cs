/*
 * Calculation node that adds the results of every expression in Parameters, each evaluated in list
 * order with the same context.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Parts;

    public class SumExpression<T> : ACalculationExpression<int, T> {
        public List<ACalculationExpression<int, T>> Parameters { get; set; } = new List<ACalculationExpression<int, T>>();

        [UsedImplicitly]
        public SumExpression() {
        }

        public override int Evaluate(T context) {
            // Starts at 0, so an empty list evaluates to 0; terms 2, 5 and -1 give 6.
            int value = 0;

            foreach (var parameter in this.Parameters) {
                value += parameter.Evaluate(context);
            }

            return value;
        }
    }
}
