/*
 * Kills a composite by draining its whole current health in one step, marks that agent's
 * aether-distribution death trigger as spent, and emits a damage feedback labelled "Suicide".
 * Context is serialized with the effect and stamped onto the feedback.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Trigger;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SourceKillEffect: ASourceEffect
	{
		public DamageContext Context { get; set; }

		public SourceKillEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.KillEffect)
		{
			this.Context = DamageContext.SkillDamage;
		}

		protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
		{
			var statusValueContainer = composite.SingleComponent<IStatusValueContainer>();
			var hp = statusValueContainer[StatusValueDefinitions.Health];
			// Health is read before the change so one figure is both the drained amount and the
			// reported damage: 37 health gives a delta of -37 and feedback of 37 damage with 0
			// remaining.
			float current = hp.Current;
			hp.Modify(-current);
			// Single needs exactly one trigger whose agent id equals the composite id; none or
			// several throws, so the agent must have its trigger registered.
			AgentDiedDistributeAetherActivityTrigger agentDiedDistributeAetherActivityTrigger = context.GameworldInstance.TriggerSystem.GetTriggers<AgentDiedDistributeAetherActivityTrigger>().Single((AgentDiedDistributeAetherActivityTrigger a) => a.Agent.Id == (int)composite.Id);
			agentDiedDistributeAetherActivityTrigger.TriggerState = TriggerState.Spent;
			context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new DamageEffectFeedback("Suicide", current, 0, StatisticsDamageReason.AgentDied, this.Context));
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				yield return new KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context"));
				yield break;
			}
		}
	}
}
