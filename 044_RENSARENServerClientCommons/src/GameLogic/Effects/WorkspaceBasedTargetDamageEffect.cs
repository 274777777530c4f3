/*
 * Damages the target's health by an amount read from the workspace parameter chosen by
 * ParameterId. The change is reported as direct damage tagged with the configured DamageContext,
 * which defaults to SkillDamage.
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

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class WorkspaceBasedTargetDamageEffect : ATargetEffect
	{
		private ulong parameterId;

		private DamageContext context;

		public ulong ParameterId
		{
			get => parameterId;
			set => parameterId = value;
		}

		public DamageContext Context
		{
			get => context;
			set => context = value;
		}

		public WorkspaceBasedTargetDamageEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.DamageEffect)
		{
			Context = DamageContext.SkillDamage;
		}

		protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
		{
			// A missing parameter yields GetOrDefault's fallback. Unlike the status value damage
			// effect, there is no check for a positive amount, so a value of -8 becomes an
			// operation of +8 on health.
			float damage = context.Workspace.Parameters().GetOrDefault(ParameterId);
			IEnumerable<AnOperationFeedback> appliedFeedback = new StatusValueOperation(StatusValueDefinitions.Health, -damage).ApplyTo(composite);
			// First throws if the operation returns no change feedback.
			StatusValueChangedFeedback feedback = appliedFeedback.OfType<StatusValueChangedFeedback>().First();
			// Negating ActualDelta reports a health drop as a positive damage figure, together
			// with the health that remains.
			context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id,
				new DamageEffectFeedback("DirectDamage", -feedback.ActualDelta, (int)feedback.CurrentValue, StatisticsDamageReason.DirectDamage, Context));
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
					{
						"ParameterId",
						new SerializableMember(this, "ParameterId")
					},
					{
						"Context",
						new SerializableMember(this, "Context")
					}
				};
			}
		}
	}
}
#pragma warning restore 1591
