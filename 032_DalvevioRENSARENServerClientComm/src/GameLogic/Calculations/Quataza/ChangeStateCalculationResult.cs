/*
 * Applies a state change to a target entity's state component. The constructor stores the
 * component and the new state id, and ApplySingleStateChange passes them with the target to the
 * gameworld's state system.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza {
    public class ChangeStateCalculationResult: ACalculationResult {

        /// <summary>
        /// Protected so derived results can read the component and the state id they were built
        /// with.
        /// </summary>
        protected readonly StateComponent mComponent;
        protected readonly int mNewStateId;

        public ChangeStateCalculationResult(Entity target, StateComponent component, int newStateId) : base(target) {
            mComponent = component;
            mNewStateId = newStateId;
        }

        // --- ACalculationResult implementation

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            // A null component means there is nothing to change, so the state system is not called
            // and the result still returns Continue rather than failing.
            if (mComponent == null) {
                return ControlFlowResult.Continue;
            }

            gameworldInstance.MetaSystemsContext.StateSystem.ChangeState(Target, mComponent, mNewStateId);

            return ControlFlowResult.Continue;
        }
    }
}
