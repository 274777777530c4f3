/*
 * Changes one status value of an entity by an amount read from another of that entity's own status
 * values.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;


namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class ModifyStatusValueByStatusValueCalculation : ASharedEntityCalculation {
        public int StatusValueId { get; set; }
        public int AmountStatusValueId { get; set; }

        [UsedImplicitly]
        public ModifyStatusValueByStatusValueCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(
            ICalculationParameters calculationParameters, Entity entity) {
            // Entities without a status value container yield no result; a missing amount status
            // value becomes 0, which is still passed on.
            var container = entity.GetComponent<StatusValueContainer>();
            if (container != null) {
                var amount = container.GetByIdOrReturnDefault(AmountStatusValueId, 0);
                return new ModifyEntityStatusValueCalculationResult(entity, StatusValueId, amount);
            }
            return null;
        }
    }
}
