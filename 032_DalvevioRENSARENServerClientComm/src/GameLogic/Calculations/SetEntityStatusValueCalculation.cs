/*
 * Holds a status value id and a new value, and for each entity the shared-entity base passes to
 * it, produces a result that sets that entity's status value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class SetEntityStatusValueCalculation : ASharedEntityCalculation {
        public int StatusValueId { get; set; }
        /// <summary>
        /// Stored as an int although the result takes a float, so only whole numbers can be set
        /// through this calculation.
        /// </summary>
        public int NewValue { get; set; }

        [UsedImplicitly]
        public SetEntityStatusValueCalculation() {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
            return new SetEntityStatusValueCalculationResult(entity, StatusValueId, NewValue);
        }
    }
}
