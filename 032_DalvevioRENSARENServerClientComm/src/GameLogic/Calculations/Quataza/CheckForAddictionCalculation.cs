/*
 * Shared entity calculation that creates a CheckForAddictionCalculationResult for each entity it
 * runs on. The threshold test itself happens later, when that result applies its logic state
 * changes.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class CheckForAddictionCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public CheckForAddictionCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new CheckForAddictionCalculationResult(entity);
        }
    }
}
