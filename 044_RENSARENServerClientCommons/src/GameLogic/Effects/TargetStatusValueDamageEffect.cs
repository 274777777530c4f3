/*
 * Damages the target's health by the current amount of a chosen status value, read either from the
 * activity's source or from the target itself depending on Origin. Nothing happens when that
 * status value is missing or not positive. The health change is reported as direct damage tagged
 * with the configured DamageContext.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TargetStatusValueDamageEffect : ATargetEffect
	{
		private ulong statusValue;

		private DamageContext context;

		private StatusValueOrigin origin;

		public ulong StatusValue
		{
			get => statusValue;
			set => statusValue = value;
		}

		public DamageContext Context
		{
			get => context;
			set => context = value;
		}

		public StatusValueOrigin Origin
		{
			get => origin;
			set => origin = value;
		}

		public TargetStatusValueDamageEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.TargetStatusValueDamageEffect)
		{
			// Feedback is tagged SkillDamage unless Context is set otherwise.
			Context = DamageContext.SkillDamage;
		}

		protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
		{
			float damage = 0f;
			IStatusValueContainer container;
			// Origin picks whose container supplies the amount; any value other than Source or
			// Target logs an error and applies no damage.
			switch (Origin)
			{
				case StatusValueOrigin.Source:
					container = context.Source.SingleComponent<IStatusValueContainer>();
					break;
				case StatusValueOrigin.Target:
					container = composite.SingleComponent<IStatusValueContainer>();
					break;
				default:
					Logger.Error("Unsupported Origin {0}", Origin);
					return;
			}

			// A missing status value leaves damage at 0, which the check below turns into a no-op;
			// a source value of 12, for example, deals 12 damage.
			if (container.DoesContain(StatusValue))
			{
				IStatusValue statusValue = container.GetById(StatusValue);
				damage = (float)statusValue.Current;
			}

			if (damage <= 0f)
			{
				return;
			}

			// Damage lowers the health status value by the amount; for example a value of
			// 12 gives an operation of -12.
			IEnumerable<AnOperationFeedback> appliedFeedback = new StatusValueOperation(StatusValueDefinitions.Health, -damage).ApplyTo(composite);
			// First throws if the operation yields no change feedback; feedback of other kinds is
			// ignored.
			StatusValueChangedFeedback feedback = appliedFeedback.OfType<StatusValueChangedFeedback>().First();

			// ActualDelta is negated so a drop in health is reported as a positive damage amount,
			// alongside the resulting health value.
			context.EffectFeedbackBuilder.AddLogicEffectFeedback(
				(int)composite.Id,
				new DamageEffectFeedback("DirectDamage", -feedback.ActualDelta,
					(int)feedback.CurrentValue,
					StatisticsDamageReason.DirectDamage, Context));
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new KeyValuePair<string, SerializableMember>[3]
				{
					new KeyValuePair<string, SerializableMember>("StatusValue", new SerializableMember(this, "StatusValue")),
					new KeyValuePair<string, SerializableMember>("Context", new SerializableMember(this, "Context")),
					new KeyValuePair<string, SerializableMember>("Origin", new SerializableMember(this, "Origin"))
				};
			}
		}
	}
}
#pragma warning restore 1591
