/*
 * Deals the critical damage stored in the workspace parameters to the target's health and reports
 * it as direct damage. When the target entity has a core component, the same amount is added to
 * the target core's aether. Without a critical damage parameter the effect does nothing.
 * ApplyCoreAetherChanges consumes the health feedback, so health must be applied first.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using Dalvevio.GameLogic.Parameters;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TargetCriticalDamageEffect : AnEffect
	{
		public DamageContext Context { get; set; }

		public TargetCriticalDamageEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.CriticalDamageEffect)
		{
			this.Context = DamageContext.SkillDamage;
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				yield return new KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context"));
				yield break;
			}
		}

		public override void ApplyTo(ActivityParameters context)
		{
			IIdentifiableComposite target = context.Target;
			ParameterReader source = context.Workspace.Parameters();
			// No parameter means no damage, no feedback and no aether change.
			if (!source.DoesContain(GameLogicIDs.Gameplay.ParameterCriticalDamage))
			{
				return;
			}
			float damage = source.Get(GameLogicIDs.Gameplay.ParameterCriticalDamage);
			var statusValueChangedFeedback = (new StatusValueOperation(StatusValueDefinitions.Health, -damage)).ApplyAndExtractFeedback(target);
			// ActualDelta is negative for damage, so negating it reports a positive amount: 30
			// damage gives a delta of -30 and feedback of 30.
			context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)target.Id, new DamageEffectFeedback("DirectDamage", -statusValueChangedFeedback.ActualDelta, (int)statusValueChangedFeedback.CurrentValue, StatisticsDamageReason.DirectDamage, this.Context));
			IEntitySystem entitySystem = context.GameworldInstance.EntitySystem;
			// The check uses the target's entity, but the aether change lands on
			// context.TargetCore.
			if (!entitySystem.HasComponent<CoreComponent>(entitySystem[(int)target.Id]))
			{
				return;
			}
			ApplyCoreAetherChanges(context, statusValueChangedFeedback);
		}

		private static void ApplyCoreAetherChanges(ActivityParameters context, StatusValueChangedFeedback modification)
		{
			// Negating the health delta turns health lost into aether gained: a delta of -30 adds
			// 30 aether to TargetCore.
			StatusValueOperation op = new StatusValueOperation(StatusValueDefinitions.Aether, -modification.ActualDelta);
			var statusValueChangedFeedback = op.ApplyAndExtractFeedback(context.TargetCore);
			context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)context.TargetCore.Id, new ReceivedAetherEffectFeedback((int)statusValueChangedFeedback.ActualDelta, (int)statusValueChangedFeedback.CurrentValue, AetherContext.None));
		}
	}
}
