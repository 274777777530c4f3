/*
 * Defers an arbitrary callback until the result's state changes are applied; a null callback is
 * skipped and the flow always continues.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public class DelayedActionCalculationResult : ACalculationResult {
        private readonly Action mAction;

        /// <summary>
        /// The target only goes to the base, and the action alone decides what it touches.
        /// </summary>
        public DelayedActionCalculationResult(Entity target, Action action) : base(target) {
            mAction = action;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance) {
            if (mAction != null) {
                mAction();
            }

            return ControlFlowResult.Continue;
        }
    }
}
