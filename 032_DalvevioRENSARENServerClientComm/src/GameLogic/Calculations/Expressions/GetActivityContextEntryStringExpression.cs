/*
 * Calculation node that looks up the string entry chosen by ContextParameter in the trigger
 * activity context of the source workspace.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Parts;
    using TriggerActivity;

    public class GetActivityContextEntryStringExpression : ACalculationExpression<string, ICalculationParameters> {
        public ContextEntryString ContextParameter { get; set; }

        public override string Evaluate(ICalculationParameters parameter) {
            return parameter.SourceWorkspace.TriggerActivityContext.GetString(ContextParameter);
        }
    }
}
