/*
 * Calculation node that returns the smaller of two int sub-expressions, both evaluated with the
 * same parameter, A before B.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using System;
    using Parts;

    public class MinExpression<TParameter> : ACalculationExpression<int, TParameter> {
        public ACalculationExpression<int, TParameter> A { get; set; }
        public ACalculationExpression<int, TParameter> B { get; set; }

        public override int Evaluate(TParameter parameter) {
            return Math.Min(A.Evaluate(parameter), B.Evaluate(parameter));
        }
    }
}
