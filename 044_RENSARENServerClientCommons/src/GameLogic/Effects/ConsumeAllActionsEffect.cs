/*
 * Target effect that sets the target's standard and movement actions to zero. It then reports the
 * resulting action counts, together with the target's Movement attribute value, as action
 * feedback.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class ConsumeAllActionsEffect : ATargetEffect
    {
        public ConsumeAllActionsEffect()
            : base(GameLogicIDs.CombatFormulaIdentifiers.ConsumeAllActionsCost)
        {
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            var statusValues = composite.SingleComponent<IStatusValueContainer>();
            // Set overwrites rather than subtracts, so any remaining actions are cleared whatever
            // their count.
            statusValues[StatusValueProperties.StandardActions.ID].Set(0);
            statusValues[StatusValueProperties.MovementActions.ID].Set(0);

            var attributes = composite.SingleComponent<IAttributeContainer>();
            // The values are read back from the container after Set instead of passing 0 directly,
            // so the feedback reflects what the container actually holds.
            var effectFeedback = new ActionEffectFeedback(statusValues[StatusValueProperties.StandardActions.ID].Current, statusValues[StatusValueProperties.MovementActions.ID].Current, attributes[Attributes.Movement.ID].Value);
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, effectFeedback);
        }
    }
}
