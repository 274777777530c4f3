/*
 * Result that applies a fixed delta to one status value of its target and exposes the returned
 * modification for code that inspects the outcome afterwards.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations
{
    public class StatusValueModificationResult : ACalculationResult
    {
        /// <summary>
        /// Applied exactly as given; a negative delta lowers the status value.
        /// </summary>
        protected readonly float OriginalDelta;
        public int StatusValueId { get; }
        /// <summary>
        /// Null until ApplySingleStateChange has run.
        /// </summary>
        public StatusValueModification StatusValueOperation { get; private set; }

        public StatusValueModificationResult(Entity target, int statusValueId, float originalDelta) : base(target)
        {
            this.OriginalDelta = originalDelta;
            this.StatusValueId = statusValueId;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            this.StatusValueOperation =
                gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(this.Target, this.StatusValueId,
                    this.OriginalDelta);

            return ControlFlowResult.Continue;
        }
    }
}
