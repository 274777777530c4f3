/*
 * Declares victory for the team of the activity's source entity. It reads the source's
 * TeamComponent and queues a SetVictoryForTeamCalculationResult with that team's ID. Without a
 * source, nothing is queued and no victory is recorded.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetVictoryForEntityCalculation : ASourceCalculation
	{
		public SetVictoryForEntityCalculation()
		{
		}

		public override void ApplyTo(ActivityParameters activityContext)
		{
			// A null source silently skips the victory.
			if(activityContext.Source != null)
			{
				// Assumes the source has a TeamComponent, because the Team.ID read that follows
				// dereferences it.
				TeamComponent teamComponent = activityContext.EntitySystem.GetComponent<TeamComponent>(activityContext.Source);
				activityContext.ResultBuilder.AddSourceResult(new SetVictoryForTeamCalculationResult(teamComponent.Team.ID));
			}
		}
	}
}
