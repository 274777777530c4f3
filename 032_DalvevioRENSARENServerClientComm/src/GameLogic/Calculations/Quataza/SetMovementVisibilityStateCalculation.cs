/*
 * Gives an entity passed in by the shared entity calculation base a
 * SetMovementVisibilityStateCalculationResult that carries the configured State.
 */
using ProtoBuf;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class SetMovementVisibilityStateCalculation : ASharedEntityCalculation {

        public MovementVisibilityState State { get; set; }

        [UsedImplicitly]
        public SetMovementVisibilityStateCalculation() {
        }

        // --- ASharedEntityCalculation implementation

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity) {
            // The non-nullable State converts to the result's nullable field, so this calculation
            // always passes a value and never null.
            return new SetMovementVisibilityStateCalculationResult(entity, State);
        }
    }
}
