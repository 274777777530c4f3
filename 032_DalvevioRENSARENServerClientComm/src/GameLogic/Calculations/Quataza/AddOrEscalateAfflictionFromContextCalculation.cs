/*
 * Reads an affliction id from the trigger activity context and yields an
 * AddOrEscalateAfflictionCalculationResult for each processed entity. RequiredContextEntries
 * declares that the AfflictionId entry must be present.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using FullSerializer;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
	public class AddOrEscalateAfflictionFromContextCalculation : ASharedEntityCalculation
	{
		 [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get { return sRequiredContextEntries; }
        }
		
		/// <summary>
		/// A static array, so the property returns the same instance on every read. fsIgnore on the
		/// property keeps it out of serialization.
		/// </summary>
		private static readonly string[] sRequiredContextEntries = new string[] { ContextEntries.AfflictionId };

		[UsedImplicitly]
		public AddOrEscalateAfflictionFromContextCalculation()
		{

		}

		protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
		{
			var globalAfflictionId =
				calculationParameters.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.AfflictionId);
		    // The id is read from the context each time a result is generated, and this
		    // calculation passes the trailing flag as true every time.
		    return new AddOrEscalateAfflictionCalculationResult(entity, globalAfflictionId, true);
		}
	}
}
