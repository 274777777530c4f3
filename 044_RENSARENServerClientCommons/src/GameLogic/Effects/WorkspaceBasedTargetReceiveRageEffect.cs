/*
 * Gives a target aether by reading an amount from the activity workspace parameters and applying
 * it to the target's Aether status value. It then reports the change that was actually applied,
 * together with the new current value, as received-aether feedback. ParameterId and Context are
 * exposed as extra serializable members, so data can configure them.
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
    public class WorkspaceBasedTargetReceiveRageEffect : ATargetEffect
    {
        public AetherContext Context { get; set; }

        public ulong ParameterId { get; set; }

        public WorkspaceBasedTargetReceiveRageEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.ReceiveRageEffect)
        {
            // Context starts as AetherContext.None until it is set.
            Context = AetherContext.None;
        }

        protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
        {
            // The amount stored under ParameterId by earlier steps of the activity is read from
            // the shared workspace.
            var aetherAmount = context.Workspace.Parameters().GetOrDefault(ParameterId);
            var feedbacks = new StatusValueOperation(StatusValueDefinitions.Aether, aetherAmount).ApplyTo(composite);
            // Taking First means at least one StatusValueChangedFeedback must come back, or this
            // throws. Both ActualDelta and CurrentValue are cast to int for the feedback.
            var aetherIncreaseValue = feedbacks.OfType<StatusValueChangedFeedback>().First();
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new ReceivedAetherEffectFeedback((int) aetherIncreaseValue.ActualDelta, (int) aetherIncreaseValue.CurrentValue, Context));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // A dictionary literal serves directly as the key/value sequence. A duplicate key
                // would throw when it is built, so each member name must be unique.
                return new Dictionary<string, SerializableMember>
                {
                    { "ParameterId", new SerializableMember(this, "ParameterId") },
                    { "Context", new SerializableMember(this, "Context") }
                };
            }
        }
    }
}
