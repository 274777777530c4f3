/*
 * When applied, records a mission end with a single victorious team in the gameworld's mission
 * outcome tracking system. It then returns Continue, so processing goes on after the victory is
 * tracked.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	public class SetVictoryForTeamCalculationResult : ACalculationResult
	{
		#region Logic Calculation
		private readonly int mWinningTeam;

		/// <summary>
		/// It has no target entity, so the base class gets null.
		/// </summary>
		public SetVictoryForTeamCalculationResult(int winningTeam)
			: base(null)
		{
			mWinningTeam = winningTeam;
		}

		public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
		{
			var trackingSystem = gameworldInstance.MissionOutcomeTrackingSystem;
			var evaluationResult = new VictoryEvaluationResult();
			evaluationResult.MissionEnd = true;
			// Exactly one team is listed as victorious. For example, a winningTeam of 3 gives
			// VictoriousTeams { 3 }.
			evaluationResult.VictoriousTeams = new[] { mWinningTeam };
			trackingSystem.Track(evaluationResult);
			return ControlFlowResult.Continue;
		}
		#endregion
	}
}
