/*
 * Requests an aiming-position reset for the activity's source whenever the activity is actually
 * run.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ResetAimingPositionCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            // A dry run gets null instead of a result; otherwise the reset names Source, not the
            // processed entity.
            if (calculationParameters.Usage == ActivityUsage.DryRun)
            {
                return null;
            }

            return new ResetAimingPositionCalculationResult(calculationParameters.Source);
        }
    }
}
