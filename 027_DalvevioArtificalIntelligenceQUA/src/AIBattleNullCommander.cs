/*
 * Runs a team commander that puts each added agent into the alarmed state and counts deaths in its
 * runtime data. On its first update it lowers every agent to the minimum alarmed state, gives each
 * a random Flanker or Basic role, and logs how many agents hold each role. Its other callbacks do
 * nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
	/// <summary>
	/// This is a semi-generic team commander. It takes every agent being alarmed, try to make agents
	/// balance between flankers and basic and start battle attack.
	/// </summary>
	public class AIBattleNullCommander : AnAITeamCommander
	{
		public AIBattleNullCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
			: base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
			// The Losses counter lives in this runtime data component rather than in a plain field
			// of the commander.
			mRuntimeData = GetRuntimeData<AIBattleNullCommanderRuntimeDataComponent>();
		}

		public override void OnCommandAssumed()
		{
		}

		public override void OnAgentAdded(IAIAgent aiAgent)
		{
			aiAgent.SetAlarmedState();
		}

		public override void OnAgentDied(IAIAgent deadAgent)
		{
			// Losses is raised before the log line, so the first death logs "1 lost".
			mRuntimeData.Losses++;

			int stillAliveCount = AITeam.Count();
			Logger.Debug.Warning($"AIBattleNullCommander.OnAgentDied(): Agent {deadAgent.Entity} lost @ {deadAgent.GridPosition}. {mRuntimeData.Losses} lost, {stillAliveCount} left.");
		}

		public override void OnAgentRemoved(IAIAgent aiAgent)
		{
		}

		protected override void OnFirstUpdate()
		{
			List<AIAgentRole> openAgentRoles = new List<AIAgentRole> { AIAgentRoles.Flanker, AIAgentRoles.Basic };

			foreach (IAIAgent agent in AITeam)
			{
				agent.SetToMinimumAlarmedState();

				// Each agent gets its own random pick, so the split is not forced to be even; with
				// four agents, all four could become Flankers.
				AIAgentRole role = RandomNumberGenerator.SelectRandomItem(openAgentRoles);
				agent.SetRole(role);
			}

			var teamSummary = new Dictionary<AIAgentRole, int>();
			foreach (var role in openAgentRoles)
			{
				// Every open role gets a key even when no agent drew it, so the log shows a 0 line
				// rather than leaving that role out.
				teamSummary[role] = AITeam.Count(a => a.CurrentRole == role);
			}

			// This produces one line per role, holding the count, the role name and an "s", for
			// example "3 Flankers" and "1 Basics".
			string firstBattleText = string.Join(
				"\n",
				teamSummary.Select(a => $"{a.Value} {a.Key.ToString()}s").ToArray());

			Logger.Debug.Warning($"AIBattleNullCommander.OnFirstUpdate(): Starting battle with \n{firstBattleText}");
		}

		protected override void OnUpdate(int currentRound)
		{
		}

		private readonly AIBattleNullCommanderRuntimeDataComponent mRuntimeData;
	}
}
