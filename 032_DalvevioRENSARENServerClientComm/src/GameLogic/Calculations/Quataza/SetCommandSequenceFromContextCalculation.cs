/*
 * Reads a command sequence id from the trigger activity context. It creates a result for the given
 * entity that registers that sequence as expected.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class SetCommandSequenceFromContextCalculation : ASharedEntityCalculation
	{
		/// <summary>
		/// The required entry is declared once and shared. It must stay the same entry that
		/// GenerateCalculationResult reads.
		/// </summary>
		private static readonly IEnumerable<string> sRequiredContextEntries = new string[]
		{
			TriggerActivity.ContextEntries.CommandSequence
		};

		public override IEnumerable<string> RequiredContextEntries
		{
			get { return sRequiredContextEntries; }
		}

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			// The number is read as an int and passed on; the result decides whether the id
			// exists.
			var commandSequenceId = calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(TriggerActivity.ContextEntries.CommandSequence);
			return new SetCommandSequenceCalculationResult(entity, commandSequenceId);
		}
	}
}
