/*
 * Drains aether from the composite that TargetCoreAdapter resolves from the activity, by the
 * amount stored under the leeched-aether workspace parameter. It then records a
 * ConsumeAetherEffectFeedback for that composite.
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
    public class TargetCoreLeechEffect : RENSAREN.ServerClientCommons.Interfaces.Gameworld.ATargetCoreEffect
    {
        public TargetCoreLeechEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.LeechFromTargetEffect)
        {
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context )
        {
            //get the value we need to transfer
            var value = context.Workspace.Parameters().GetOrDefault(GameLogicIDs.Gameplay.ParameterLeechedShipAether);

            // The stored amount is negated so the operation subtracts it. Example: a stored 30
            // becomes a delta of -30.
            var applyOffensiveAether = new StatusValueOperation(StatusValueDefinitions.Aether, -value);
            StatusValueChangedFeedback statusValueChangedFeedback = applyOffensiveAether.ApplyAndExtractFeedback(composite);

            // ActualDelta is negated back so the feedback reports the consumed amount as a
            // positive number: an applied change of -30 is reported as 30. Only CurrentValue is
            // cast to int here.
            var aetherFeedback = new ConsumeAetherEffectFeedback(
                -statusValueChangedFeedback.ActualDelta,
                (int)(statusValueChangedFeedback.CurrentValue));
            
            // Feedback is keyed by the resolved composite's Id.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)(composite.Id ), aetherFeedback);
        }
    }
}
