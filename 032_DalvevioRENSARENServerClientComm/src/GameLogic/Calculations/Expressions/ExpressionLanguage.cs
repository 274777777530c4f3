/*
 * Factory helpers that let formulas be written as nested calls, such as Min(Constant(3),
 * CurrentIteration()), which build a tree of expression nodes that is evaluated later against
 * calculation parameters. Most helpers fix the parameter type to ICalculationParameters, while
 * Multiply, ToFloat, ContextParameter, Sum and Subtract stay generic over it. Each call allocates
 * a fresh node and only wires up its children; nothing is evaluated here.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
    using Parts;
    using global::RENSAREN.Core.Compatibility.Coverage;

    [IgnoreForCoverage]
    public static class ExpressionLanguage {

        public static ACalculationExpression<int, ICalculationParameters> Min(ACalculationExpression<int,ICalculationParameters> a, ACalculationExpression<int, ICalculationParameters> b) {
            return new MinExpression<ICalculationParameters> {A = a, B = b};
        }

        public static ACalculationExpression<int, ICalculationParameters> Max(ACalculationExpression<int,ICalculationParameters> a, ACalculationExpression<int, ICalculationParameters> b) {
            return new MaxExpression<ICalculationParameters> {A = a, B = b};
        }

        /// <summary>
        /// Works for any value type, such as Constant(2.5f) in float formulas or Constant(4) in int
        /// ones.
        /// </summary>
        public static ACalculationExpression<T, ICalculationParameters> Constant<T>(T constant) {
            return new ConstantExpression<T, ICalculationParameters> { Value = constant };
        }

        /// <summary>
        /// Bounds are themselves expressions, evaluated at each evaluation; see
        /// RandomFloatExpression for how the value between them is derived.
        /// </summary>
        public static ACalculationExpression<float, ICalculationParameters> Random(ACalculationExpression<float, ICalculationParameters> from, ACalculationExpression<float, ICalculationParameters> to) {
            return new RandomFloatExpression<ICalculationParameters> { From = from, To = to };
        }

        /// <summary>
        /// Reads a status value by id from the item the source has selected, falling back to 0 when
        /// any link is missing.
        /// </summary>
        public static ACalculationExpression<int, ICalculationParameters> SourceWeaponStatusValue(int statusValueId) {
            return new GetSourceWeaponStatusValueExpression<ICalculationParameters> {StatusValueId = statusValueId};
        }

        /// <summary>
        /// Yields 0 when the executing entity has no weapon definition.
        /// </summary>
        public static ACalculationExpression<float, ICalculationParameters> SourceWeaponFireInterval() {
            return new GetSourceWeaponFireIntervalExpression<ICalculationParameters>();
        }

        public static ACalculationExpression<float, ICalculationParameters> GetSourceWeaponPrepareTimeExpression() {
            return new GetSourceWeaponPrepareTimeExpression<ICalculationParameters>();
        }

        /// <summary>
        /// Passes through the source workspace's overkill bullet count unchanged.
        /// </summary>
        public static ACalculationExpression<int, ICalculationParameters> AdditionalOverkillBullets() {
            return new GetSourceWorkspaceAdditionalOverkillBulletsExpression<ICalculationParameters>();
        }

        public static ACalculationExpression<float, T> Multiply<T>(ACalculationExpression<float, T> a, ACalculationExpression<float, T> b) {
            return new MultiplyExpression<T> {A = a, B = b};
        }

        public static ACalculationExpression<int, ICalculationParameters> CurrentIteration() {
            return new CurrentIterationExpression<ICalculationParameters>();
        }

        public static ACalculationExpression<int, ICalculationParameters> CurrentTargetNumber() {
            return new CurrentTargetNumberExpression<ICalculationParameters>();
        }

        /// <summary>
        /// Nested node that ignores its parameters and always evaluates to 3.
        /// </summary>
        public class SprintNoiseExpression : ACalculationExpression<int, ICalculationParameters> {
            public override int Evaluate(ICalculationParameters parameter) {
                return 3;
            }

        }

        /// <summary>
        /// An extension method, so int formulas chain into float ones, such as
        /// CurrentIteration().ToFloat() multiplied by a float constant.
        /// </summary>
        public static ACalculationExpression<float, TParameters> ToFloat<TParameters>(this ACalculationExpression<int, TParameters> inner) {
            return new IntToFloatExpression<TParameters> { Inner = inner };
        }

        /// <summary>
        /// Reads an integer entry from the activity context; T must be calculation parameters.
        /// </summary>
        public static ACalculationExpression<int, T> ContextParameter<T>(ContextEntryInt contextEntry) where T : ICalculationParameters {
            return new GetActivityContextEntryIntExpression<T> { ContextParameter = contextEntry };
        }

        /// <summary>
        /// Copies the given nodes into the sum's list; called with no arguments, the sum evaluates
        /// to 0.
        /// </summary>
        public static ACalculationExpression<int, T> Sum<T>(params ACalculationExpression<int, T>[] parameters) {
            var sumExpression = new SumExpression<T>();
            sumExpression.Parameters.AddRange(parameters);
            return sumExpression;
        }

        /// <summary>
        /// The first argument is the minuend and each further one is subtracted in order, so
        /// Subtract(Constant(10), Constant(3), Constant(2)) evaluates to 5.
        /// </summary>
        public static ACalculationExpression<int, T> Subtract<T>(ACalculationExpression<int, T> value, params ACalculationExpression<int, T>[] substrahends) {
            return new SubtractExpression<T>(value, substrahends);
        }
    }
}
