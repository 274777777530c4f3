/*
 * Adds a result under the target entity that decides whether the current attack counts as a
 * stealth kill. The parameters object itself goes to the result, so the decision can be written
 * into the source workspace later.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class IsStealthKillCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public IsStealthKillCalculation()
        {
        }

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            // The same parameters object is passed twice: its Source and Target become the
            // result's entities, and the object is also handed over whole.
            entityCalculationParameters.ResultBuilder.AddEntityResult(
                entityCalculationParameters.Target,
                new IsStealthKillCalculationResult(entityCalculationParameters.Source, entityCalculationParameters.Target, entityCalculationParameters));
        }
    }
}
