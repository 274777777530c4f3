/*
 * Reads a flag from the trigger activity context that sets whether step sound visualization is
 * shown. The flag is wrapped in a result for the given entity.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetShowStepSoundVisualizationCalculation : ASharedEntityCalculation
	{
		public string ContextEntryValue { get; set; } = TriggerActivity.ContextEntries.AnimatorValueBool;

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			// Only the exact string "true" turns the visualization on; any other string, including
			// "True", yields false.
			var showStepSoundVisualization = calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(ContextEntryValue) == "true";
			return new SetShowStepSoundVisualizationCalculationResult(entity, showStepSoundVisualization);
		}

		/// <summary>
		/// Derived from ContextEntryValue, so it is left out of serialization. It yields the single
		/// entry that GenerateCalculationResult reads.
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
