/*
 * Calculation node that adapts an int sub-expression for float formulas.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Parts;

    public class IntToFloatExpression<TParameters> : ACalculationExpression<float, TParameters> {
        public ACalculationExpression<int, TParameters> Inner { get; set; }

        public override float Evaluate(TParameters parameter) {
            // The int widens to float implicitly; magnitudes above 16,777,216 may lose precision.
            return Inner.Evaluate(parameter);
        }
    }
}
