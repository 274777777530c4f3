/*
 * Sets the target's Aether status value to a fixed Value and reports the result as received-aether
 * feedback with no aether context. Targets whose status value container lacks Aether are skipped
 * without any feedback.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SetRageEffect : ATargetEffect
	{
		private int value;

		public int Value
		{
			get => value;
			set => this.value = value;
		}

		public SetRageEffect()
			: base(917527ul)
		{
		}

		/// <summary>
		/// Returns null rather than throwing when the container has no Aether entry, which ApplyTo
		/// treats as a reason to skip.
		/// </summary>
		private static IStatusValue GetRageStatusValue(IComposite target)
		{
			IStatusValueContainer statusValueContainer = target.SingleComponent<IStatusValueContainer>();
			return statusValueContainer.DoesContain(StatusValueDefinitions.Aether) ? statusValueContainer[StatusValueDefinitions.Aether] : null;
		}

		protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
		{
			IStatusValue StatusValue = GetRageStatusValue(composite);
			if (StatusValue == null)
			{
				return;
			}

			// Set assigns Value outright rather than adding it; the returned feedback carries the
			// change the setter actually made and the resulting value, both cast to int for the
			// feedback record.
			Dalvevio.GameLogic.Effects.StatusValueChangedFeedback statusValueChangedFeedback = StatusValue.Set(Value);
			context.EffectFeedbackBuilder.AddLogicEffectFeedback(
				(int)composite.Id,
				new ReceivedAetherEffectFeedback((int)statusValueChangedFeedback.ActualDelta,
				(int)statusValueChangedFeedback.CurrentValue,
				AetherContext.None));
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
					{
						"Value",
						new SerializableMember(this, "Value")
					}
				};
			}
		}
	}
}
#pragma warning restore 1591
