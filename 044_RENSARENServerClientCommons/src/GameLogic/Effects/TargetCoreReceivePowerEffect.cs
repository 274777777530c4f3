/*
 * Grants a fixed amount of aether, ConstantPower, to the composite it is applied to and reports
 * the change as received-aether feedback. If a transfer feedback factory is set, its feedback
 * follows. Both settings are serialized so the effect can be defined in data.
 */
using System.Collections.Generic;
using Dalvevio.GameLogic.Operations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TargetCoreReceivePowerEffect: ATargetCoreEffect
	{
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new Dictionary<string, SerializableMember>
				{
					{
						"ConstantPower",
						new SerializableMember(this, "ConstantPower")
					},
					{
						"AetherTransferFeedbackFactory",
						new SerializableMember(this, "AetherTransferFeedbackFactory")
					}
				};
			}
		}

		/// <summary>
		/// Optional; when null, only the received-aether feedback is emitted.
		/// </summary>
		public ICoreAtherTransferEffectFeedbackFactory AetherTransferFeedbackFactory { get; set; }

		public int ConstantPower { get; set; }

		public TargetCoreReceivePowerEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.ReceiveRageEffect)
		{
		}

		protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
		{
			// The feedback reports the operation's actual delta and resulting value, truncated to
			// int, rather than echoing ConstantPower.
			var statusValueChangedFeedback = (new StatusValueOperation(StatusValueDefinitions.Aether, this.ConstantPower)).ApplyAndExtractFeedback(composite);
			context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, new ReceivedAetherEffectFeedback((int)statusValueChangedFeedback.ActualDelta, (int)statusValueChangedFeedback.CurrentValue, AetherContext.TargetCoreGainAether));
			if (this.AetherTransferFeedbackFactory != null)
			{
				// Added after the received-aether entry and keyed to the same composite id.
				context.EffectFeedbackBuilder.AddLogicEffectFeedback((int)composite.Id, this.AetherTransferFeedbackFactory.Create(Id, context));
			}
		}
	}
}
