/*
 * Turns a configured affliction id and escalate flag into a result for an entity. When the shared
 * entity calculation base asks for a result, GenerateCalculationResult packs the entity and both
 * properties into an AddOrEscalateAfflictionCalculationResult, and that result makes the actual
 * change.
 */
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class AddOrEscalateAfflictionCalculation : ASharedEntityCalculation {

        public int AfflictionId { get; set; }

        public bool Escalate { get; set; }

        /// <summary>
        /// Both properties keep their defaults, 0 and false, until they are set after construction.
        /// </summary>
        [UsedImplicitly]
        public AddOrEscalateAfflictionCalculation() {
        }

        // --- ASharedEntityCalculation implementation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
                                                                        Entity entity) {
            // The calculation parameters are not read, so the result depends only on the entity
            // and the two configured properties.
            return new AddOrEscalateAfflictionCalculationResult(entity, AfflictionId, Escalate);
        }
    }
}
