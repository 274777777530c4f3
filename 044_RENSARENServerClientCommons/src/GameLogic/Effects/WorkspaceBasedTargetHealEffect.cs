/*
 * Heals a target by reading an amount from the activity workspace parameters and applying it to
 * the target's Health status value. It then records the change that was actually applied as heal
 * feedback for the target. The parameter id and the healing context are exposed as extra
 * serializable members, so data can set them.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Operations;
using Dalvevio.GameLogic.Parameters;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class WorkspaceBasedTargetHealEffect : ATargetEffect
    {
        public ulong ParameterId { get; set; }

        public HealingContext Context { get; set; }

        public WorkspaceBasedTargetHealEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.HealEffect)
        {
            // The default context is HealingContext.None until data sets another value.
            Context = HealingContext.None;
        }

        protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
        {
            // The amount is looked up by ParameterId in the workspace shared by the activity's
            // steps, so an earlier step must have stored it under that id.
            var healAmount = context.Workspace.Parameters().GetOrDefault(ParameterId);
            var feedbacks = new StatusValueOperation(StatusValueDefinitions.Health, healAmount).ApplyTo(composite);
            // First throws if the operation returned no StatusValueChangedFeedback. ActualDelta is
            // the change the operation reports, not the requested healAmount.
            var healedValue = feedbacks.OfType<StatusValueChangedFeedback>().First();
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new HealEffectFeedback((int) healedValue.ActualDelta, (int) healedValue.CurrentValue, Context));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // These strings must match the property names exactly, because SerializableMember
                // is built from the name.
                yield return SerializableMemberUtility.CreateForProperty(this, "ParameterId");
                yield return SerializableMemberUtility.CreateForProperty(this, "Context");
            }
        }
    }
}
