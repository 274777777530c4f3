/*
 * Deducts movement, standard and rage actions from a target's status values in one state change,
 * moving any movement cost the target cannot pay onto its standard actions and keeping each
 * resulting modification.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using StatusValueIds = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AgentStatusValues;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class ActionCalculationResult : ACalculationResult
    {
        private int mMovementActions;
        private StatusValueModification mMovementActionsOperation;
        private int mStandardActions;
        private StatusValueModification mStandardActionsOperation;
        private int mRageActions;
        private StatusValueModification mRageActionsOperation;

        public ActionCalculationResult(Entity target, int movementActions, int standardActions, int restingActions,
            int rageActions) : base(target)
        {
            this.mMovementActions = movementActions;
            this.mStandardActions = standardActions;
            this.mRageActions = rageActions;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            // Read before any delta is applied, so the check below compares against the movement
            // value the target had before this deduction.
            var targetStatusValues = entitySystem.GetComponent<StatusValueContainer>(this.Target);

            var movementActionsValue = targetStatusValues[StatusValueIds.MovementActions];

            // Movement above what the target holds spills into standard actions: requesting 3
            // movement with 1 available deducts 1 movement and adds 2 to the standard cost.
            if (this.mMovementActions > movementActionsValue.Value)
            {
                var excessMovementActions = this.mMovementActions - movementActionsValue.Value;

                // These fields are changed in place, so the adjusted counts are the ones deducted
                // below.
                this.mMovementActions = (int) movementActionsValue.Value;
                this.mStandardActions += (int) excessMovementActions;
            }

            this.mMovementActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
                this.Target,
                StatusValueIds.MovementActions,
                -this.mMovementActions);

            this.mStandardActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
                this.Target,
                StatusValueIds.StandardActions,
                -this.mStandardActions);

            // Each rage action costs 3 rage points, so 2 rage actions subtract 6.
            this.mRageActionsOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(
                this.Target,
                StatusValueIds.Rage,
                -(this.mRageActions * 3));

            return ControlFlowResult.Continue;
        }
    }
}
