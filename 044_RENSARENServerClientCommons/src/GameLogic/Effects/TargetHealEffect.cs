/*
 * Target effect that raises the target's Health by HealAmount, working directly on the status
 * value. It reports the actual change and the resulting health with a healing context, and targets
 * at zero health are skipped.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class TargetHealEffect : ATargetEffect
    {
        public int HealAmount { get; set; }
        public HealingContext Context { get; set; }

        public TargetHealEffect()
            : base(GameLogicIDs.CombatFormulaIdentifiers.HealEffect)
        {
            Context = HealingContext.None;
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            IStatusValueContainer statusValues = composite.SingleComponent<IStatusValueContainer>();
            IStatusValue health = statusValues[StatusValueProperties.Health.ID];

            // Health is truncated to int, so any value below 1 counts as dead; such a target gets
            // no change and no feedback.
            if ((int)health.Current == 0) //Dead persons cant be healed
            {
                return;
            }

            // ActualDelta, not HealAmount, goes into the feedback, so the reported heal is
            // whatever Modify actually applied.
            var change = health.Modify(HealAmount);
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new HealEffectFeedback((int)change.ActualDelta, (int)change.CurrentValue, Context));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // Members are yielded lazily, one pair per serialized property, keyed by the
                // property name.
                yield return new KeyValuePair<string, SerializableMember>("HealAmount", new SerializableMember(this, "HealAmount"));
                yield return new KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context"));
            }
        }
    }
}
