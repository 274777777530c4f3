/*
 * Calculation node that returns the AdditionalOverkillBullets count stored on the source
 * workspace, unchanged.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Expressions {
    using Parts;

    public class GetSourceWorkspaceAdditionalOverkillBulletsExpression<TParameters> : ACalculationExpression<int, TParameters>
        where TParameters : ICalculationParameters {

        public override int Evaluate(TParameters parameter) {
            return parameter.SourceWorkspace.AdditionalOverkillBullets;
        }
    }
}
