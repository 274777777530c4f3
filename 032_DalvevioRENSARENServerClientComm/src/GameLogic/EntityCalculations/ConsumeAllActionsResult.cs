/*
 * Result that hands its target to the action system to consume all of its remaining actions, then
 * lets processing continue.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class ConsumeAllActionsResult : ACalculationResult
    {
        public ConsumeAllActionsResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            gameworldInstance.ActionSystem.ConsumeAllActions(this.Target);

            // Always Continue, so results queued after this one still apply.
            return ControlFlowResult.Continue;
        }
    }
}
