/*
 * Result that sets one status value of its target to its maximum through the status value system
 * and keeps the returned modification.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class StatusValueResetToMaximumResult : ACalculationResult
    {
        /// <summary>
        /// A status value id, not an amount.
        /// </summary>
        private readonly int statusValue;

        public StatusValueResetToMaximumResult(Entity target, int statusValue) : base(target)
        {
            this.statusValue = statusValue;
        }

        /// <summary>
        /// Null until ApplySingleStateChange has run.
        /// </summary>
        public StatusValueModification StatusValueOperation { get; private set; }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            this.StatusValueOperation = gameworldInstance.MetaSystemsContext.StatusValueSystem.SetToMaximum(this.Target,
                this.statusValue);

            return ControlFlowResult.Continue;
        }
    }
}
