/*
 * Each processed entity is picked up as an item: the result's target is the calculation's Source,
 * the picker, and the processed entity is passed as the item.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class PickUpItemCalculation : ASharedEntityCalculation {
        public PickUpItemCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new PickUpItemCalculationResult(calculationParameters.Source, entity);
        }
    }
}
