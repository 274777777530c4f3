/*
 * Turns each entity passed to the shared entity calculation into one
 * DestroyInventoryItemCalculationResult.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class DestroyInventoryItemCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public DestroyInventoryItemCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            // The processed entity is the holder and the parameters' executing entity is the item
            // removed from it; amount keeps its default of 0.
            return new DestroyInventoryItemCalculationResult(entity, calculationParameters.ExecutingEntity);
        }
    }
}
