/*
 * Rewrites one status value on a composite as current × Multiply + Add, first creating the value
 * at zero when the container lacks it. StatusValue, Add and Multiply are exposed as serializable
 * members so they can be set from data.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Framework;
using Dalvevio.GameLogic.Operations;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class SourceStatusValueModifyEffect: ASourceEffect
	{
		public ulong StatusValue { get; set; }

		public float Add { get; set; }

		public float Multiply { get; set; }

		public SourceStatusValueModifyEffect() : base(GameLogicIDs.CombatFormulaIdentifiers.SourceStatusValueModifyEffect)
		{
			// With defaults of 1 and 0, an existing value stays unchanged until the effect is
			// configured.
			this.Multiply = 1f;
			this.Add = 0f;
		}

		protected override void ApplyTo(IIdentifiableComposite composite, ActivityParameters context)
		{
			var statusValueContainer = composite.SingleComponent<IStatusValueContainer>();
			IStatusValue statusValue;
			if (statusValueContainer.DoesContain(this.StatusValue))
			{
				statusValue = statusValueContainer.GetById(this.StatusValue);
			}
			else
			{
				// A missing value starts at 0, so the result is just Add: Add 5 yields 5 whatever
				// Multiply is.
				statusValue = new SimpleStatusValue(this.StatusValue, 0f);
				statusValueContainer.Add(statusValue);
			}
			// Current 10 with Multiply 1.5 and Add 2 gives 17; the result is set as the new value,
			// not applied as a delta.
			statusValue.Set(statusValue.Current * this.Multiply + this.Add);
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new KeyValuePair<string, SerializableMember>[]
				{
					new KeyValuePair<string, SerializableMember>("StatusValue", new SerializableMember(this, "StatusValue")),
					new KeyValuePair<string, SerializableMember>("Add", new SerializableMember(this, "Add")),
					new KeyValuePair<string, SerializableMember>("Multiply", new SerializableMember(this, "Multiply"))
				};
			}
		}
	}
}
