/*
 * Rewrites one status value on the target as its current amount times Multiply plus Add. If the
 * container lacks that status value, it is first created at zero and added. No feedback is
 * recorded for the change.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public class TargetStatusValueModifyEffect : ATargetEffect
	{
		private ulong statusValue;

		private float add;

		/// <summary>
		/// When left unset, Multiply is 0, so the result is just Add whatever the current value is.
		/// </summary>
		private float multiply;

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> AdditionalMembers
		{
			get
			{
				return new KeyValuePair<string, SerializableMember>[3]
				{
					new KeyValuePair<string, SerializableMember>("StatusValue", new SerializableMember(this, "StatusValue")),
					new KeyValuePair<string, SerializableMember>("Add", new SerializableMember(this, "Add")),
					new KeyValuePair<string, SerializableMember>("Multiply", new SerializableMember(this, "Multiply"))
				};
			}
		}

		public ulong StatusValue
		{
			get => statusValue;
			set => statusValue = value;
		}

		public float Add
		{
			get => add;
			set => add = value;
		}

		public float Multiply
		{
			get => multiply;
			set => multiply = value;
		}

		public TargetStatusValueModifyEffect()
			: base(GameLogicIDs.CombatFormulaIdentifiers.TargetStatusValueModifyEffect)
		{
		}

		protected override void ApplyTo(Dalvevio.GameLogic.Framework.IIdentifiableComposite composite, ActivityParameters context)
		{
			IStatusValueContainer statusValueContainer = composite.SingleComponent<IStatusValueContainer>();
			IStatusValue statusValue;
			if (statusValueContainer.DoesContain(StatusValue))
			{
				statusValue = statusValueContainer.GetById(StatusValue);
			}
			else
			{
				// A newly created value starts at 0 and is added to the container, so it ends up
				// equal to Add.
				statusValue = new SimpleStatusValue(StatusValue, 0f);
				statusValueContainer.Add(statusValue);
			}

			// Multiply is applied before Add: a current value of 10 with Multiply 1.5 and Add 2
			// gives 17.
			statusValue.Set(statusValue.Current * Multiply + Add);
		}
	}
}
#pragma warning restore 1591
