/*
 * Adds the amount stored under the leeched-aether workspace parameter to the composite that
 * SourceCoreAdapter resolves from the activity. It then records a ReceivedAetherEffectFeedback for
 * that composite. It reads the same parameter that TargetCoreLeechEffect subtracts from its
 * composite.
 */
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using Dalvevio.GameLogic.Parameters;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class SourceCoreLeechEffect : RENSAREN.ServerClientCommons.Interfaces.Gameworld.ASourceCoreEffect
    {
        public SourceCoreLeechEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.LeechToSourceEffect)
        {
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            //get the value we need to transfer
            var value = context.Workspace.Parameters().GetOrDefault(GameLogicIDs.Gameplay.ParameterLeechedShipAether);

            // A positive delta adds aether to the composite.
            var applyOffensiveAether = new StatusValueOperation(StatusValueDefinitions.Aether, value);
            // ApplyAndExtractFeedback is the call that changes the status value. The feedback
            // reports ActualDelta, the change that was applied, rather than the requested value.
            StatusValueChangedFeedback statusValueChangedFeedback = applyOffensiveAether.ApplyAndExtractFeedback(composite);

            // ActualDelta and CurrentValue are both cast to int, and the context is
            // AetherContext.None.
            var aetherFeedback = new ReceivedAetherEffectFeedback(
                (int)statusValueChangedFeedback.ActualDelta,
                (int)statusValueChangedFeedback.CurrentValue,
                AetherContext.None);
            
            // Feedback is keyed by the resolved composite's Id, not by the activity target.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, aetherFeedback);
        }
    }
}
