/*
 * Writes a movement visibility state onto the target's MovementComponent when applied. A target
 * without that component is left unchanged.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class SetMovementVisibilityStateCalculationResult : ACalculationResult {

        /// <summary>
        /// Nullable, so a result built with null writes null into the component's visibility state.
        /// </summary>
        private readonly MovementVisibilityState? mState;

        public SetMovementVisibilityStateCalculationResult(Entity entity, MovementVisibilityState? state)
            : base(entity) {
            mState = state;
        }

        // --- ACalculationResult implementation

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            MovementComponent movementComponent;
            if (Target.TryGetComponent(out movementComponent)) {
                movementComponent.VisibilityState = mState;
            }

            // Continue is returned whether or not the component existed.
            return ControlFlowResult.Continue;
        }
    }
}
