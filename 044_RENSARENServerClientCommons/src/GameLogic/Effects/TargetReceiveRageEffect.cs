/*
 * Adds a fixed ConstantRage amount to the target's Aether status value and reports the change as
 * received-aether feedback tagged with the configured AetherContext. Both settings are exposed to
 * serialization through AdditionalMembers.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TargetReceiveRageEffect : ATargetEffect
	{
		private int constantRage;

		private AetherContext context;

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
					{
						"ConstantRage",
						new SerializableMember(this, "ConstantRage")
					},
					{
						"Context",
						new SerializableMember(this, "Context")
					}
				};
			}
		}

		public int ConstantRage
		{
			get => constantRage;
			set => constantRage = value;
		}

		public AetherContext Context
		{
			get => context;
			set => context = value;
		}

		public TargetReceiveRageEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.ReceiveRageEffect)
		{
			// Defaults the feedback tag to None, so an effect built without a Context still
			// reports a defined value.
			Context = AetherContext.None;
		}

		/// <summary>
		/// Here the parameter named context is the ActivityParameters, while the Context property
		/// is the AetherContext written into the feedback.
		/// </summary>
		protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
		{
			// The change is additive, not absolute: ConstantRage 5 on a value of 20 requests 25.
			// ApplyAndExtractFeedback throws unless exactly one change feedback results.
			StatusValueChangedFeedback statusValueChangedFeedback = new Dalvevio.GameLogic.Operations.StatusValueOperation(StatusValueDefinitions.Aether, ConstantRage).ApplyAndExtractFeedback(composite);
			context.EffectFeedbackBuilder.AddLogicEffectFeedback(
				(int)composite.Id,
				new ReceivedAetherEffectFeedback((int)statusValueChangedFeedback.ActualDelta,
				(int)statusValueChangedFeedback.CurrentValue,
				Context));
		}
	}
}
#pragma warning restore 1591
