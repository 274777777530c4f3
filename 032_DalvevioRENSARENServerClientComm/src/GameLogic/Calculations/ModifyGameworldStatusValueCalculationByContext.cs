/*
 * Reads a status value id and a delta from the trigger activity context and queues a
 * ModifyGameworldStatusValueCalculationResult that carries both as a source result.
 * RequiredContextEntries names the two entries ApplyTo reads. The status value itself changes only
 * when that queued result is applied.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class ModifyGameworldStatusValueCalculationByContext : ASourceCalculation
	{
		#region Logic Calculation

		/// <summary>
		/// fsIgnore keeps this computed list out of FullSerializer output.
		/// </summary>
		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				yield return ContextEntries.StatusValueId;
				yield return ContextEntries.Delta;
			}
		}

		[UsedImplicitly]
		public ModifyGameworldStatusValueCalculationByContext()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			int statusValueId = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.StatusValueId);
			int delta = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.Delta);

			// Nothing is changed here; the change is deferred to the queued result.
			activityContext.ResultBuilder.AddSourceResult( new ModifyGameworldStatusValueCalculationResult(statusValueId, delta));
		}
		#endregion
	}
}
