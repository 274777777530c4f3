/*
 * Calculation node that multiplies two float sub-expressions evaluated with the same parameter;
 * for example, A = 0.5 and B = 8 give 4.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Parts;

    public class MultiplyExpression<TParameter> : ACalculationExpression<float, TParameter> {
        public ACalculationExpression<float, TParameter> A { get; set; }

        public ACalculationExpression<float, TParameter> B { get; set; }

        public override float Evaluate(TParameter parameter) {
            return this.A.Evaluate(parameter) * this.B.Evaluate(parameter);
        }
    }
}
