/*
 * Turns a configured affliction id and affliction state id into a result for an entity. When the
 * shared entity calculation base asks for a result, GenerateCalculationResult packs the entity and
 * both ids into an AddOrSetAfflictionStateWithIdCalculationResult, and that result applies the
 * state.
 */
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class AddOrSetAfflictionStateWithIdCalculation : ASharedEntityCalculation {

        public int AfflictionId { get; set; }

        public int AfflictionStateId { get; set; }

        /// <summary>
        /// Both ids stay 0 until they are set after construction.
        /// </summary>
        [UsedImplicitly]
        public AddOrSetAfflictionStateWithIdCalculation() {
        }

        // --- ASharedEntityCalculation implementation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
                                                                        Entity entity) {
            // The calculation parameters are not read, so the same configuration yields the same
            // result for every entity.
            return new AddOrSetAfflictionStateWithIdCalculationResult(entity, AfflictionId, AfflictionStateId);
        }
    }
}
