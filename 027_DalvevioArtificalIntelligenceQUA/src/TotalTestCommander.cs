/*
 * Keeps every squad of the team moving between areas of interest. On assuming command it raises
 * each area's occupancy minimums. On each update it gives each squad that has no command, or an
 * idle or executing one, a new DEV_DefendAISquadCommand for a randomly drawn area.
 */
#region Using Directives

using System;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

#endregion

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	public class TotalTestCommander : AnAgentAITeamCommander
	{
		public TotalTestCommander(IAIAgent aiAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiAgent, aiTeam, gameworldInstance, randomNumberGenerator)
		{
		}

		public override void OnCommandAssumed()
		{
			this.AreasOfInterest.Apply(a => a.MinAgentsPerPatrolRoute = 12);
			// The keys are copied first because the loop rewrites values in the same collection.
			// Each tag's minimum becomes the count of guard points bearing that tag: three points
			// tagged X give X a minimum of 3.
			this.AreasOfInterest.Apply(a => { foreach (var guardTag in a.MinOccupiedGuardPoints.Keys.ToList()) a.MinOccupiedGuardPoints[guardTag] = a.GuardPoints.Count(b => b.GuardPointTags.Contains(guardTag)); });
		}

		protected override void OnFirstUpdate()
		{
		}

		protected override void OnUpdate(int currentRound)
		{
			// With no areas there is nothing to draw from, so every squad keeps its command this
			// round.
			if (this.AreasOfInterest.IsEmpty()) return;

			// Executing squads are included, so a squad still carrying out its defend command is
			// handed a new one on every update; ToList fixes the squad set before SetCommand runs.
			foreach (var squad in this.AITeam.GetSquads(false).Where(a => a.CurrentCommand == null || a.CurrentCommand.CommandStatus == AISquadCommandStatus.Executing || a.CurrentCommand.CommandStatus == AISquadCommandStatus.Idle).ToList())
			{
				// A squad that already had an area moves on to a random connected area other than
				// its current one; otherwise any area is picked at random. If an area's only
				// connections lead back to itself, any area is picked at random as well.
				var connectedCandidates = squad.CurrentCommand == null || squad.CurrentCommand.AreaOfInterest == null ? null : squad.CurrentCommand.AreaOfInterest.ConnectedAreas.Where(a => a != squad.CurrentCommand.AreaOfInterest).ToList();
				var aoi = connectedCandidates == null || connectedCandidates.Count == 0 ? this.RandomNumberGenerator.SelectRandomItem(this.AreasOfInterest) : this.RandomNumberGenerator.SelectRandomItem(connectedCandidates);
				squad.SetCommand(new DEV_DefendAISquadCommand(aoi));
			}
		}

		public override void OnAgentAdded(IAIAgent aiAgent)
		{
		}

		public override void OnAgentDied(IAIAgent deadAgent)
		{
		}

		public override void OnInformationRelayed(IAIAgent agent)
		{
		}

		public override void OnAgentRemoved(IAIAgent aiAgent)
		{
		}
	}
}
