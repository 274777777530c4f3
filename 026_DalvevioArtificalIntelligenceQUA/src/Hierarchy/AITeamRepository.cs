/*
 * Builds one AITeam per team listed in the environment entity's TeamInfoComponent when the
 * repository is constructed, then serves those teams through the indexer, Get, TryGetValue and
 * enumeration. The lookup is filled only in the constructor. Get and the indexer throw
 * KeyNotFoundException for a team missing from the component, while TryGetValue returns false.
 */
using System.Collections;
using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	public class AITeamRepository : IAITeamRepository
	{
		private readonly IGameworldInstance mGameworldInstance;
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		private readonly Dictionary<Team, IAITeam> mAITeamLookup = new Dictionary<Team, IAITeam>();

		public AITeamRepository(IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
		{
			mRandomNumberGenerator = randomNumberGenerator;
			mGameworldInstance = gameworldInstance;
			// Runs after both fields are assigned, because every AITeam is built from the game
			// world instance and the random number generator.
			InitAITeams();
		}

		IAITeam IAITeamRepository.this[Team team] { get { return Get(team); } }

		public IAITeam Get(Team team)
		{
			return mAITeamLookup[team];
		}

		public bool TryGetValue(Team team, out IAITeam aiTeam)
		{
			return mAITeamLookup.TryGetValue(team, out aiTeam);
		}

		public IEnumerator<IAITeam> GetEnumerator()
		{
			return mAITeamLookup.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private void InitAITeams()
		{
			foreach (var team in mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>())
			{
				// Assigning through the indexer means a team listed twice replaces its earlier
				// AITeam instead of throwing, as Add would.
				mAITeamLookup[team] = new AITeam(mGameworldInstance, team, mRandomNumberGenerator);
			}
		}
	}
}
