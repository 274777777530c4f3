/*
 * A calculation result that, when applied, sets the target's visual near detection range status
 * value to the stored range through the status value system. It always lets the chain continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class SetSourceDetectionRangeResult : ACalculationResult
    {
        readonly int mRange;

        public SetSourceDetectionRangeResult(Entity target, int range) : base(target)
        {
            mRange = range;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.MetaSystemsContext.StatusValueSystem.SetModifiedValue(Target, GameLogicIDs.AgentStatusValues.VisualNearDetectionRange, mRange);
            return ControlFlowResult.Continue;
        }
    }
}
