/*
 * Wraps each processed entity in a SelectAnyItemIfAvailableCalculationResult; the calculation
 * parameters are ignored and only the entity is handed on.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class SelectAnyItemIfAvailableCalculation : ASharedEntityCalculation {
        public SelectAnyItemIfAvailableCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new SelectAnyItemIfAvailableCalculationResult(entity);
        }
    }
}
