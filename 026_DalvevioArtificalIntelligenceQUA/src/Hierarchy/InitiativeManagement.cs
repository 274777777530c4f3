/*
 * Chooses the next agent to act by adding up initiative scores for squads and for agents. The
 * chosen squad and agent are remembered between calls, so a squad keeps the turn for as long as
 * the list still holds one of its agents. Clear forgets that memory, and the next call scores the
 * squads again.
 */
using RENSAREN.Core.Compatibility.Math;
using System;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using System.Linq;
using System.Collections.Generic;


namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	public class InitiativeManagement
	{
		private readonly IAITeam mAITeam;
		private readonly LastSelected Last = new LastSelected();
		public InitiativeManagement(IAITeam aiTeam)
		{
			mAITeam = aiTeam;
		}

		/// <summary>
		/// Adds the squad's current command initiative to the weights 150, 10 and 20, which ToInt
		/// applies to whether any member has unshared information, enemy last known positions or
		/// points of interest to investigate.
		/// </summary>
		private int GetSquadInitiative(AISquad aiSquad)
		{
			var hasUnsharedInformation = aiSquad.Any(a => a.HasUnsharedInformation()).ToInt(150);
			var hasLastKnownPositions = aiSquad.Any(a => a.HasEnemyLastKnownPositions()).ToInt(10);
			var hasPois = aiSquad.Any(a => a.HasPoIToInvestigate()).ToInt(20);

			var initiative = aiSquad.CurrentCommand.Initiative + hasLastKnownPositions + hasPois + hasUnsharedInformation;
			return initiative;
		}

		private int GetAgentInitiative(IAIAgent aiAgent)
		{
			// The score is 10 minus the distance to the nearest last known position, truncated to
			// an int. A distance of 3.7 gives 10 - 3 = 7, and a distance of 12 gives -2, which the
			// next line raises to 0.
			var lastKnown = aiAgent.HasEnemyLastKnownPositions() ? 10 - (int)aiAgent.GetClosestLastKnownPosition().Position.DistanceTo(aiAgent.GridPosition) : 0;
			lastKnown = Math.Max(lastKnown, 0);

			var squadInit = aiAgent.HasUnsharedInformation().ToInt(150);
			// Squad leaders get the weight -100, which ToInt applies to IsSquadLeader.
			var leader = aiAgent.IsSquadLeader().ToInt(-100);
			var role = aiAgent.CurrentRole != null ? aiAgent.CurrentRole.Initiative : 0;
			var hasLastKnownPositions = aiAgent.HasEnemyLastKnownPositions().ToInt(lastKnown);
			var hasPois = aiAgent.HasPoIToInvestigate().ToInt(20);

			var initiative = squadInit + leader + role + hasLastKnownPositions + hasPois;
			return initiative;
		}

		/// <summary>
		/// The squad last chosen keeps the turn while it has agents that can act; otherwise the
		/// squad with the highest initiative takes it. Within the squad the agent with the highest
		/// initiative acts; ties keep the order of the list. Null when no agent can act.
		/// </summary>
		public IAIAgent GetActingAgent(List<IAIAgent> activatableAgents)
		{
			if (activatableAgents == null || activatableAgents.Count == 0)
			{
				return null;
			}
			// Agents without a squad are left out here. If no agent has a squad, squad ends up
			// null and the whole list becomes the candidates.
			var squads = activatableAgents.Where(a => a.AISquad != null).Select(a => a.AISquad).Distinct().ToList();
			// The remembered squad is reused only while it still appears among the squads of this
			// call's agents.
			AISquad squad = Last.Squad != null && squads.Contains(Last.Squad)
				? Last.Squad
				: squads.OrderByDescending(GetSquadInitiative).FirstOrDefault();
			var candidates = squad != null ? activatableAgents.Where(a => a.AISquad == squad).ToList() : activatableAgents;
			Last.Squad = squad;
			// First cannot throw here: the list was checked as non-empty, and a chosen squad
			// always came from at least one agent in it.
			Last.Agent = candidates.OrderByDescending(GetAgentInitiative).First();
			return Last.Agent;
		}

		public void Clear()
		{
			Last.Clear();
		}

		/// <summary>
		/// Holds the previous pick between calls to GetActingAgent.
		/// </summary>
		private class LastSelected
		{
			public IAIAgent Agent { get; set; }
			public AISquad Squad { get; set; }

			public void Clear()
			{
				Agent = null;
				Squad = null;
			}
		}
	}
}
