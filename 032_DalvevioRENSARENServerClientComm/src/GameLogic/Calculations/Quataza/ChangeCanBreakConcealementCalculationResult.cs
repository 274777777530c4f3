/*
 * Calculation result that, when applied, sets the target's
 * DetectionComponent.CanBreakOthersConcealment flag to the value fixed at construction.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeCanBreakConcealementCalculationResult : ACalculationResult
    {
        private readonly bool mCanBreakOthersConcealment;

        /// <summary>
        /// The flag is copied once here, so a later change to the caller's value does not affect
        /// this result.
        /// </summary>
        public ChangeCanBreakConcealementCalculationResult(Entity entity, bool canBreakOthersConcealment) : base(entity)
        {
            mCanBreakOthersConcealment = canBreakOthersConcealment;
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            DetectionComponent detectionComponent;

            // A target without a DetectionComponent is left unchanged, and the result still
            // reports Continue, so the result chain carries on.
            if (Target.TryGetComponent(out detectionComponent))
            {
                detectionComponent.CanBreakOthersConcealment = mCanBreakOthersConcealment;
            }

            return ControlFlowResult.Continue;
        }
    }
}
