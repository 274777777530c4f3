/*
 * Holds a resting-action count for one target entity. When applied, it adds that count to the
 * target's RestingActions status value through the gameworld's status value system and keeps the
 * modification that the system returns.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RestingActionCalculationResult : ACalculationResult
    {
        public RestingActionCalculationResult(Entity target, int restingActions)
            : base(target)
        {
            mRestingActions = restingActions;
        }

        private int mRestingActions;
        private StatusValueModification mRestingActionsOperation;


        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The count is passed as a delta rather than assigned, so a negative constructor value
            // lowers the status value instead of setting it.
            mRestingActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(this.Target, GameLogicIDs.AgentStatusValues.RestingActions, mRestingActions);
            return ControlFlowResult.Continue;
        }
    }
}
