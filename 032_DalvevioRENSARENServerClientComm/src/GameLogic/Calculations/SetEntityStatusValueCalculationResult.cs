/*
 * Sets one status value of the target entity to a fixed new value through the status value system
 * when state changes are applied, and then continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class SetEntityStatusValueCalculationResult : ACalculationResult {
        private readonly float mNewValue;
        private readonly int mStatusValue;

        public SetEntityStatusValueCalculationResult(Entity target, int statusValue, float newValue) : base(target) {
            mStatusValue = statusValue;
            mNewValue = newValue;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            // Target comes from the base, which receives the constructor's target argument.
            gameworldInstance.MetaSystemsContext.StatusValueSystem.SetModifiedValue(Target, mStatusValue, mNewValue);
            return ControlFlowResult.Continue;
        }
    }
}
