using System;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
    /// <summary>
    /// Drains all of the target's health in one step and marks the target's aether distribution
    /// trigger as spent, so the usual death payout does not also run.
    /// </summary>
    public class TargetSacrificeEffect : ATargetEffect
    {
        /// <summary>
        /// Reported with the damage feedback; defaults to skill damage.
        /// </summary>
        public DamageContext Context { get; set; }

        /// <summary>
        ///     Initializes a new instance of <see cref="TargetSacrificeEffect" />.
        /// </summary>
        public TargetSacrificeEffect():
            // for reflection-free object creation
            base(GameLogicIDs.CombatFormulaIdentifiers.KillEffect)
        {
            // Default context for feedback when the serialized data does not set one.
            Context = DamageContext.SkillDamage;
        }

        /// <summary>
        ///     Applies this effect to <paramref name="composite"/> in a certain context.
        /// </summary>
        /// <param name="composite">The target <see cref="IIdentifiableComposite"/> that the effect is applied to.</param>
        /// <param name="context">The context that encapsulates information provided by the source.</param>
        protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
        {
            var statusValueContainer = composite.SingleComponent<IStatusValueContainer>();

            IStatusValue hp = statusValueContainer[StatusValueDefinitions.Health];
            // The damage equals the current health, so the target ends at zero; it is read before
            // the change so the feedback can report it.
            float damage = hp.Current;

            hp.Modify(-damage);

            // Single throws unless exactly one trigger matches this agent, so sacrificing an agent
            // without its trigger, or with two, fails here after health has already been removed.
            AgentDiedDistributeAetherActivityTrigger trigger = context.GameworldInstance.TriggerSystem.GetTriggers<AgentDiedDistributeAetherActivityTrigger>().Single(a => a.Agent.Id == (int)composite.Id);
            trigger.TriggerState = RENSAREN.ServerClientCommons.Interfaces.Trigger.TriggerState.Spent;

            // Remaining health is reported as zero because all current health was removed.
            context.EffectFeedbackBuilder.AddLogicEffectFeedback((int) composite.Id, new DamageEffectFeedback("Sacrifice", damage, 0, StatisticsDamageReason.AgentDied, Context));
        }

        /// <summary>
        ///     Gets serializable members.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, SerializableMember>> AdditionalMembers
        {
            get
            {
                // The serialized key must match the property name, because SerializableMember
                // binds by that string.
                yield return new System.Collections.Generic.KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context"));
            }
        }
    }
}
