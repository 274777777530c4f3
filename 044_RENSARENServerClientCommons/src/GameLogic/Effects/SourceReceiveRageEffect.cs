/*
 * Source effect that adds ConstantRage to the source composite's Aether status value. It reports
 * the applied change, the resulting Aether and a context tag as received-aether feedback.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.GameLogic.Costs;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class SourceReceiveRageEffect : ASourceEffect
    {
        public int ConstantRage { get; set; }
        public AetherContext Context { get; set; }

        public SourceReceiveRageEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.ReceiveRageEffect)
        {
            // Without an explicit context, the feedback carries AetherContext.None.
            Context = AetherContext.None;
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            // The amount is applied as given, so a negative ConstantRage lowers Aether instead of
            // raising it.
            var operation = new StatusValueOperation(StatusValueDefinitions.Aether, ConstantRage);
            var valueChange = operation.ApplyAndExtractFeedback(composite);
            // The actual delta and the current value are truncated to int for the feedback.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new ReceivedAetherEffectFeedback((int)valueChange.ActualDelta, (int)valueChange.CurrentValue, Context));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // A new dictionary is built on every read; its keys are the property names passed
                // to SerializableMember.
                return new Dictionary<string, SerializableMember> 
                {
                    {"ConstantRage", new SerializableMember(this, "ConstantRage")},
                    {"Context", new SerializableMember(this, "Context")}
                };
            }
        }
    }
}
