/*
 * Target effect that lowers the target's Health by its entire current value. It reports that value
 * as direct damage, with 0 as the remaining health and a configurable damage context.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Dalvevio.GameLogic.Attributes;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    public class TargetKillEffect : ATargetEffect
    {
        public DamageContext Context { get; set; }

        public TargetKillEffect()
            : base(GameLogicIDs.CombatFormulaIdentifiers.KillEffect)
        {
            Context = DamageContext.SkillDamage;
        }

        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            var statusValues = composite.SingleComponent<IStatusValueContainer>();
            var health = statusValues[StatusValueProperties.Health.ID];

            // Current health is captured before Modify, since afterwards it no longer holds the
            // amount removed. For example, 37 health is modified by -37 and reported as 37 damage.
            float currentHealth = health.Current;
            health.Modify(-currentHealth);
            // Remaining health is the literal 0 rather than a read-back value, and a target
            // already at 0 yields a report of 0 damage.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new DamageEffectFeedback("DirectDamage", currentHealth, 0, StatisticsDamageReason.DirectDamage, Context));
        }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                return new Dictionary<string, SerializableMember> 
                {
                    {"Context", new SerializableMember(this, "Context")}
                };
            }
        }
    }
}
