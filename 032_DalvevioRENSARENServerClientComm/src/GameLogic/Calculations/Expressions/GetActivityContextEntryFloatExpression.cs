/*
 * Wraps one trigger-activity context entry as a float calculation expression. Each Evaluate call
 * reads the entry named by ContextParameter from the source workspace's context at that moment,
 * with nothing cached.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Parts;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions
{
    public class GetActivityContextEntryFloatExpression : ACalculationExpression<float, ICalculationParameters>
    {
        public ContextEntryFloat ContextParameter { get; set; }

        public override float Evaluate(ICalculationParameters parameter)
        {
            return parameter.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat(ContextParameter);
        }
    }
}
