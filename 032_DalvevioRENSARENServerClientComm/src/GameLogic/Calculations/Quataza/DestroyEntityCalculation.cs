/*
 * Produces a DestroyEntityCalculationResult for each processed entity, ignoring the calculation
 * parameters; the removal itself happens when that result builds its visualization.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DestroyEntityCalculation : ASharedEntityCalculation {
        [UsedImplicitly]
        public DestroyEntityCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new DestroyEntityCalculationResult(entity);
        }
    }
}
