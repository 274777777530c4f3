/*
 * Adds a result under the target that turns it to the source's current view direction; passing
 * false means the target's perception is updated after the turn.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class TargetLooksAtSameDirectionAsSourceCalculation : Gameworld.AnEntityCalculation
    {
        public override void ApplyTo(Gameworld.EntityCalculationParameters entityCalculationParameters)
        {
            entityCalculationParameters.ResultBuilder.AddEntityResult(entityCalculationParameters.Target, new TargetLooksAtSameDirectionAsSourceCalculationResult(entityCalculationParameters.Target, entityCalculationParameters.Source, false));
        }
    }
}
