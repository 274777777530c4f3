/*
 * Takes the winning team id from the trigger activity context and queues a
 * SetVictoryForTeamCalculationResult for it. The actual mission-end tracking happens when that
 * result is applied.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetVictoryForTeamCalculation : ASourceCalculation
	{
		#region Logic Calculation
		[fsIgnore]
		public override IEnumerable<string> RequiredContextEntries
		{
			get
			{
				// The winning team is read from the TeamA entry, the same key
				// SetTeamStanceCalculation uses for its first team.
				yield return ContextEntries.TeamA;
			}
		}

		[UsedImplicitly]
		public SetVictoryForTeamCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			int winningTeamId = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsInt(ContextEntries.TeamA);
			activityContext.ResultBuilder.AddSourceResult(new SetVictoryForTeamCalculationResult(winningTeamId));
		}
		#endregion
	}
}
