/*
 * Reads a crouch permission from the trigger activity context and wraps it in a result for the
 * given entity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetAllowToCrouchCalculation : ASharedEntityCalculation
	{
		public string ContextEntryValue { get; set; } = TriggerActivity.ContextEntries.AnimatorValueBool;

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			// Only the exact string "true" allows crouching; any other string, including "True",
			// yields false.
			var isAllowedToCrouch = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntryValue) == "true";
			return new SetAllowToCrouchCalculationResult(entity, isAllowedToCrouch);
		}

		/// <summary>
		/// Derived from ContextEntryValue, so it is left out of serialization. It names the one
		/// context entry this calculation reads.
		/// </summary>
		[FullSerializer.fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return ContextEntryValue;
			}
		}
	}
}
