/*
 * Ends the processed entity's turn by producing a ConsumeAllActionsResult for it; the calculation
 * parameters are not consulted.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class EndAgentTurnCalculation : ASharedEntityCalculation {
        [UsedImplicitly]
        public EndAgentTurnCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new ConsumeAllActionsResult(entity);
        }
    }
}
