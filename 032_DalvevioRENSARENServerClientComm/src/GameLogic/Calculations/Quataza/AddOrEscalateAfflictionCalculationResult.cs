/*
 * Adds an affliction to the target when it has none with the given id. If escalation was requested
 * and the target already has one, it moves the first matching affliction to its next state
 * instead. The work goes through the gameworld's AfflictionSystem. Any visible change is reported
 * by queuing a FloatingTextCalculationResult with the translated state name, not by showing it
 * directly.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using System.Text;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Applies an affliction with the specified ID to the target
    /// </summary>
    public class AddOrEscalateAfflictionCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Matched against AfflictionStateComponent.AfflictionId on the target.
        /// </summary>
        private readonly int mAfflictionId;
        /// <summary>
        /// When false, an existing affliction is left as it is and nothing is queued.
        /// </summary>
        private readonly bool mEscalate;

        public AddOrEscalateAfflictionCalculationResult(Entity target, int id, bool escalate) : base(target)
        {
            mAfflictionId = id;
            mEscalate = escalate;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var ret = new LogicStateResult() { Result = ControlFlowResult.Continue };
            var affliction = gameworldInstance.AfflictionSystem;
            // Keeps only components with the same affliction id. If several match, only the first
            // one, comp[0], is ever escalated.
            List<AfflictionStateComponent> comp = Target.GetComponents<AfflictionStateComponent>().Where(a => a.AfflictionId == mAfflictionId).ToList();
            if (!comp.Any())
            {
                // doesn't have it; should add new one
                var added = affliction.Add(Target, mAfflictionId);
                // Add can return null, in which case nothing is logged or shown. On success the
                // floating text uses the name of the affliction's first state, States[0].
                if (added != null)
                {
                    Logger.Default.Warning("AddOrEscalateAfflictionCalculationResult(Entity: '{0}') Affliction'{1}' is getting added ", Target, mAfflictionId);
                    var localized = new StringBuilder(LocalizationManager.Translate(added.States[0].Name));
                    // Both branches pass the same info label to FloatingTextCalculationResult.
                    var info = "Damage";
                    var result = new FloatingTextCalculationResult(Target, localized.ToString(), info, false);
                    ret.AddQueued(result);
                }
            }
            else if (mEscalate)
            {
                // does have it and should escalate it.
                var hasAff = comp[0];
                // A false return means the affliction could not escalate, for example when there
                // is no next state. In that case only a log entry is written and no floating text
                // is queued.
                if (affliction.EscalateToNextState(Target, hasAff))
                {
                    Logger.Default.Warning("AddOrEscalateAfflictionCalculationResult(Entity: '{0}') Affliction'{1}' escalates ", Target, comp[0]);
                    var localized = new StringBuilder(LocalizationManager.Translate(hasAff.CurrentState.Name));
                    var info = "Damage";
                    var result = new FloatingTextCalculationResult(Target, localized.ToString(), info, false);
                    ret.AddQueued(result);
                } else
                {
                    Logger.Default.Warning("AddOrEscalateAfflictionCalculationResult(Entity: '{0}') Affliction'{1}' escalates, but cannot (no next state) ", Target, comp[0]);
                }
            }
            return ret;
        }
    }
}
