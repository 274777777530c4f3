/*
 * Calculation node that evaluates Value and then subtracts each subtrahend in list order, all with
 * the same context.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Parts;

    public class SubtractExpression<T> : ACalculationExpression<int, T> {
        public ACalculationExpression<int, T> Value { get; set; }
        /// <summary>
        /// Starts empty, so with no subtrahends the node returns Value's result unchanged.
        /// </summary>
        public List<ACalculationExpression<int, T>> Subtrahends { get; set; } = new List<ACalculationExpression<int, T>>();

        /// <summary>
        /// This form leaves Value unset, so Value must be assigned before Evaluate is called.
        /// </summary>
        [UsedImplicitly]
        public SubtractExpression() {

        }

        public SubtractExpression(ACalculationExpression<int, T> value, params ACalculationExpression<int, T>[] subtrahends) {
            this.Value = value;
            this.Subtrahends.AddRange(subtrahends);
        }

        public override int Evaluate(T context) {
            var value = this.Value.Evaluate(context);

            foreach (var subtrahend in this.Subtrahends) {
                value -= subtrahend.Evaluate(context);
            }

            return value;
        }
    }
}
