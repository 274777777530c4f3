/*
 * Removes every AfflictionStateComponent from the target through the gameworld's AfflictionSystem
 * as a single state change, then lets control flow continue. A target without afflictions is left
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{

    public class RemoveAllAfflictionsCalculationResult : ACalculationResult
    {
        public RemoveAllAfflictionsCalculationResult(Entity target) : base(target) { }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // ToList takes a snapshot first, because Remove may change the target's components
            // while the loop runs.
            foreach(AfflictionStateComponent c in Target.GetComponents<AfflictionStateComponent>().ToList())
            {
                gameworldInstance.AfflictionSystem.Remove(Target, c);
            }
            return ControlFlowResult.Continue;
        }
    }
}
