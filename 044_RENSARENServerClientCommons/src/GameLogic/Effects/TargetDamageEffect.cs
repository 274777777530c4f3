/*
 * Target effect that subtracts Damage from the target's Health through a status value operation.
 * It picks the health change out of the operation's feedback and reports it as direct damage with
 * a configurable context.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Attributes;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class TargetDamageEffect : ATargetEffect
    {
        public int Damage { get; set; }
        public DamageContext Context { get; set; }

        public TargetDamageEffect()
            : base(GameLogicIDs.CombatFormulaIdentifiers.DamageEffect)
        {
            // Defaults the damage context to SkillDamage when none is set.
            Context = DamageContext.SkillDamage;
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            var operation = new StatusValueOperation(StatusValueDefinitions.Health, -Damage);
            var effectFeedback = operation.ApplyTo(composite);

            // First throws if the operation returned no StatusValueChangedFeedback, so this line
            // relies on the health operation reporting one.
            var valueFeedback = effectFeedback.OfType<StatusValueChangedFeedback>().First();

            // The delta is negated to report damage as a positive amount: an ActualDelta of -10
            // becomes 10, alongside the remaining health truncated to int.
            var damageEffectFeedback = new DamageEffectFeedback("DirectDamage", -valueFeedback.ActualDelta, (int)valueFeedback.CurrentValue, StatisticsDamageReason.DirectDamage, Context);
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, damageEffectFeedback);
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new Dictionary<string, SerializableMember> 
                {
                    {"Damage", new SerializableMember(this, "Damage")},
                    { "Context", new SerializableMember(this, "Context")},
                };
            }
        }
    }
}
