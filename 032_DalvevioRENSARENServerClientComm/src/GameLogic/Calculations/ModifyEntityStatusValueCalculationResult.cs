/*
 * When the result is applied, changes one status value of an entity by a delta through the status
 * value system. If the target does not carry that status value, the change is skipped without
 * notice and the flow still continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Debug = UnityEngine.Debug;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class ModifyEntityStatusValueCalculationResult : ACalculationResult
    {
        /// <summary>
        /// Passed to ApplyDelta as the amount of change, not as a value to set.
        /// </summary>
        private readonly float mNewValue;
        private readonly int mStatusValue;

        public ModifyEntityStatusValueCalculationResult(Entity target, int statusValue, float newValue) : base(target)
        {
            mStatusValue = statusValue;
            mNewValue = newValue;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // Restricts the change to status value ids the target actually carries.
            if (Target.HasStatusValue(mStatusValue))
            {
                gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(Target, mStatusValue, mNewValue);
            }
            return ControlFlowResult.Continue;
        }
    }
}
