/*
 * Calculation node that returns a random float between two evaluated bounds, drawing from the
 * parameters' random number generator.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Parts;

    public class RandomFloatExpression<TParameter> : ACalculationExpression<float, TParameter> where TParameter : ICalculationParameters {
        public ACalculationExpression<float, TParameter> From { get; set; }

        public ACalculationExpression<float, TParameter> To { get; set; }

        public override float Evaluate(TParameter parameter) {
            // The draw happens before the bounds are evaluated, so bounds that also use this
            // generator consume later numbers.
            var value = (float)parameter.RandomNumberGenerator.GetRandomDouble();
            var from = From.Evaluate(parameter);
            var to = To.Evaluate(parameter);
            // Linear interpolation: From 2, To 6 and a draw of 0.25 give 2 + 4 × 0.25 = 3; swapped
            // bounds still interpolate between them.
            return from + ((to - from) * value);
        }
    }
}
