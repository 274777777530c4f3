/*
 * Produces a DebugLogCalculationResult carrying the configured Message for each processed entity;
 * the parameters are ignored and Message is handed on unchanged, null included.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class DebugLogCalculation : ASharedEntityCalculation {
        public string Message { get; set; }

        [UsedImplicitly]
        public DebugLogCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            return new DebugLogCalculationResult(entity, Message);
        }
    }
}
