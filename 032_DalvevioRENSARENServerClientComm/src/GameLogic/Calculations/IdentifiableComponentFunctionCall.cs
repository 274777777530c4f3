/*
 * Pairs a function name with one typed parameter and exposes the parameter boxed through Value, so
 * string, float and absent parameters all travel through a single interface.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class IdentifiableComponentFunctionCall<TParameter> : IIdentifiableComponentFunctionCall {
        public TParameter ParameterValue { get; private set; }

        public IdentifiableComponentFunctionCall(string function, TParameter parameterValue) {
            ParameterValue = parameterValue;
            Function = function;
        }

        public string Function { get; private set; }

        public object Value {
            get {
                return ParameterValue;
            }
        }

        /// <summary>
        /// For example, "Open" with 2.5 formats as IdentifiableComponentFunctionCall(Open(2.5)),
        /// and a null value leaves the inner parentheses empty.
        /// </summary>
        public override string ToString() {
            return string.Format("IdentifiableComponentFunctionCall({0}({1}))", Function, Value);
        }
    }
}
