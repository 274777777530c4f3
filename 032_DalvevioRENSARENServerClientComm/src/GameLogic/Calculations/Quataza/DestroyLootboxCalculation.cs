/*
 * Produces a DestroyLootboxCalculationResult for each processed entity without reading the
 * parameters; that result destroys the entity when logic state changes are applied.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyLootboxCalculation : ASharedEntityCalculation {
        [UsedImplicitly]
        public DestroyLootboxCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new DestroyLootboxCalculationResult(entity);
        }
    }
}
