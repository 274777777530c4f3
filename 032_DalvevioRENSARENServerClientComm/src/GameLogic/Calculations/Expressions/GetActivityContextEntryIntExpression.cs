/*
 * Int counterpart of the float context expression. It is generic over the parameter type so it
 * fits expressions typed on any ICalculationParameters subtype, and each Evaluate reads the
 * ContextParameter entry anew.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions
{
    public class GetActivityContextEntryIntExpression<T> : ACalculationExpression<int, T>
        where T : ICalculationParameters
    {
        public ContextEntryInt ContextParameter { get; set; }

        public override int Evaluate(T parameter)
        {
            return parameter.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextParameter);
        }
    }
}
