/*
 * Returns the target's first affliction with the given id to its initial state and restarts its
 * timers. The state change is queued as a ChangeStateCalculationResult. The tick counts of the
 * affliction's TurnPhaseActivityTriggerComponent runtime components, however, are zeroed right
 * away rather than queued. If the target lacks the affliction, nothing happens.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ResetAddictionCalculationResult : ACalculationResult
    {
        private readonly int mAfflictionId;

        public ResetAddictionCalculationResult(Entity target, int id) : base(target)
        {
            mAfflictionId = id;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var ret = new LogicStateResult() { Result = ControlFlowResult.Continue };
            List<AfflictionStateComponent> comp = Target.GetComponents<AfflictionStateComponent>().Where(a => a.AfflictionId == mAfflictionId).ToList();
            // No matching affliction means the empty result is returned with nothing queued.
            if (!comp.Any())
                return ret;

            var addictionComponent = comp[0];
            var calc = new ChangeStateCalculationResult(Target, addictionComponent, addictionComponent.InitialStateId);
            
            ret.AddQueued(calc);

            // Reset the associated timer component
            var timers = addictionComponent.RuntimeComponents.OfType<TurnPhaseActivityTriggerComponent>().ToList();
            if (timers.Any())
            {
                foreach (var t in timers)
                {
                    // A timer at tick 3 goes back to 0 and counts from the start again.
                    t.CurrentTickCount = 0;
                }
            }

            return ret;
        }
    }
}
