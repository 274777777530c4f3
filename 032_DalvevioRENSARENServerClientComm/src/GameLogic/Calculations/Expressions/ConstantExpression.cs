/*
 * Calculation node that ignores its parameter and returns Value, which stays default(TValue) if
 * never assigned.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.Core.Compatibility.Annotations.ReSharper;
    using Parts;

    public class ConstantExpression<TValue, TParameter> : ACalculationExpression<TValue, TParameter> {

        public TValue Value { get; set; }

        /// <summary>
        /// Marked as used implicitly, so tooling treats this parameterless constructor as needed
        /// for instances created without explicit calls.
        /// </summary>
        [UsedImplicitly]
        public ConstantExpression() {
        }

        public override TValue Evaluate(TParameter parameter) {
            return this.Value;
        }
    }
}
