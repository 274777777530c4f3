/*
 * Result that adds a rage delta to the target's Rage status value and keeps the returned
 * modification.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using StatusValueIds = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AgentStatusValues;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class RageCalculationResult : ACalculationResult
    {
        private int mRage;
        /// <summary>
        /// Holds the modification returned by the most recent application.
        /// </summary>
        private StatusValueModification mRageOperation;

        public RageCalculationResult(Entity target, int rage) : base(target)
        {
            this.mRage = rage;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The delta keeps its sign, so a positive value raises rage; ActionCalculationResult
            // instead subtracts three per rage action.
            this.mRageOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(this.Target,
                StatusValueIds.Rage, this.mRage);

            return ControlFlowResult.Continue;
        }
    }
}
