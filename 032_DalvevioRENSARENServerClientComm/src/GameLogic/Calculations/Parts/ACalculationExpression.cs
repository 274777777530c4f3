/*
 * Base for expressions that compute a TResult from a TParameter. A plain TResult converts
 * implicitly into a constant expression that wraps that value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts
{
    public abstract class ACalculationExpression<TResult, TParameter>
    {
        public abstract TResult Evaluate(TParameter parameter);

        public static implicit operator ACalculationExpression<TResult, TParameter>(TResult value)
        {
            return new Expressions.ConstantExpression<TResult, TParameter>
            {
                Value = value
            };
        }
    }
}
