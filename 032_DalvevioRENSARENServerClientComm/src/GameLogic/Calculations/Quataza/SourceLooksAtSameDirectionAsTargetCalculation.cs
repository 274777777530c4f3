/*
 * Records a result under the source entity. The result is built from the source, the target and a
 * false flag, and the result type decides how that flag affects facing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class SourceLooksAtSameDirectionAsTargetCalculation : AnEntityCalculation
    {
        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            entityCalculationParameters.ResultBuilder.AddEntityResult(
                entityCalculationParameters.Source, new TargetLooksAtSameDirectionAsSourceCalculationResult(entityCalculationParameters.Source, entityCalculationParameters.Target, false));
        }
    }
}
