using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy
{
	/// <summary>
	/// The AI of one team: its agents grouped into squads (agents without a squad of their own go
	/// to the default squad), the commander that gives the squads their commands, and the team's
	/// shared memory. The saved parts live on the team's data entity, the one its commander uses.
	/// </summary>
	public class AITeam : IAITeam
	{
		private readonly IGameworldInstance mGameworldInstance;
		private readonly IRandomNumberGenerator mRandomNumberGenerator;
		private readonly List<IAIAgent> mAIAgents = new List<IAIAgent>();
		private readonly Dictionary<string, AISquad> mSquads = new Dictionary<string, AISquad>();
		private readonly Entity mTeamDataEntity;
		private IAITeamCommander mAITeamCommander;
		/// <summary>
		/// Command level of the agent whose commander leads the team; -1 while the null commander
		/// leads.
		/// </summary>
		private int mCommanderCommandLevel = -1;

		public AITeam(IGameworldInstance gameworldInstance, Team team, IRandomNumberGenerator randomNumberGenerator)
		{
			mGameworldInstance = gameworldInstance;
			mRandomNumberGenerator = randomNumberGenerator;
			Team = team;
			mTeamDataEntity = GetTeamDataEntity();
			var entitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
			RuntimeDataEvent = entitySystem.GetOrCreateComponent<AITeamRuntimeDataComponent>(mTeamDataEntity);
			RuntimeDataEvent.TeamId = team.ID;
			PointOfInterestManagement = new PointOfInterestManagement(gameworldInstance.AreaCalculator,
				gameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>(),
				entitySystem.GetOrCreateComponent<AITeamPointsOfInterestDataComponent>(mTeamDataEntity));
			InitiativeManagement = new InitiativeManagement(this);
			AITeamMemory = new AITeamMemory(this, gameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>());
			// The null commander leads until an agent brings a commander of its own.
			mAITeamCommander = new NullAITeamCommander(this, gameworldInstance, randomNumberGenerator);
		}

		public IPointOfInterestManagement PointOfInterestManagement { get; }
		public InitiativeManagement InitiativeManagement { get; }
		public AITeamMemory AITeamMemory { get; }
		public AITeamRuntimeDataComponent RuntimeDataEvent { get; }
		public Team Team { get; }
		public IAITeamCommander AITeamCommander => mAITeamCommander;
		public float AwarenessStateMinumum { get; private set; }
		public float AwarenessStateMaximum { get; private set; }

		public float ReportedImportance
		{
			get { return RuntimeDataEvent.ReportedImportance; }
			set { RuntimeDataEvent.ReportedImportance = value; }
		}

		public List<AISquad> GetSquads(bool includeDefault = false)
		{
			return mSquads.Values.Where(a => includeDefault || !a.IsDefault).ToList();
		}

		public AISquad GetDefaultSquad()
		{
			return GetOrCreateSquad(SquadSpawnInfo.Default);
		}

		/// <summary>
		/// Memory first (base lists before the dynamic ones), then the commander and the squads'
		/// commands, so both decide on what the team knows this round.
		/// </summary>
		public void Update(int currentRound, bool isPreTurnUpdate)
		{
			AITeamMemory.UpdateBaseLists(currentRound);
			AITeamMemory.UpdateDynamicLists(currentRound);
			if (isPreTurnUpdate)
			{
				// Once a round, at the start of the team's turn.
				InitiativeManagement.Clear();
				foreach (IAIAgent aiAgent in mAIAgents)
				{
					aiAgent.PrepareTurnUpdate(currentRound);
				}
			}
			mAITeamCommander.Update(currentRound);
			foreach (AISquad squad in GetSquads(true))
			{
				squad.Update(currentRound);
			}
			UpdateAwarenessState();
		}

		/// <summary>
		/// The lowest and highest awareness among the agents; both stay as they were for an empty
		/// team.
		/// </summary>
		public void UpdateAwarenessState()
		{
			if (mAIAgents.Count == 0)
			{
				return;
			}
			List<float> awareness = mAIAgents.Select(a => a.AIAgentStateController[AIAgentStateValueDefinitions.AwarenessState]).ToList();
			AwarenessStateMinumum = awareness.Min();
			AwarenessStateMaximum = awareness.Max();
		}

		/// <summary>
		/// The agent joins the squad named in its behaviour configuration (the default squad when
		/// it names none). An agent with a higher command level than the current commander's brings
		/// its own commander, if its commander type is known.
		/// </summary>
		public void AddAIAgent(IAIAgent aiAgent)
		{
			if (mAIAgents.Contains(aiAgent))
			{
				return;
			}
			mAIAgents.Add(aiAgent);
			aiAgent.SetAITeam(this);

			var configuration = aiAgent.AIAgentContext.AIBehaviourConfigurationComponent;
			var squadInfo = configuration != null && configuration.SquadInfo != null ? configuration.SquadInfo : SquadSpawnInfo.Default;
			GetOrCreateSquad(squadInfo).AddAgent(aiAgent);

			if (configuration != null && configuration.CommandLevel > mCommanderCommandLevel)
			{
				TryAssumeCommand(aiAgent, configuration);
			}
			mAITeamCommander.OnAgentAdded(aiAgent);
		}

		public void OnAgentDied(IAIAgent deadAgent)
		{
			mAITeamCommander.OnAgentDied(deadAgent);
		}

		/// <summary>
		/// When the leaving agent led the team, command passes to the remaining agent with the
		/// highest command level that brings a commander, else back to the null commander.
		/// </summary>
		public void RemoveAIAgent(IAIAgent aiAgent)
		{
			if (!mAIAgents.Remove(aiAgent))
			{
				return;
			}
			if (aiAgent.AISquad != null)
			{
				aiAgent.AISquad.RemoveAgent(aiAgent);
			}
			mAITeamCommander.OnAgentRemoved(aiAgent);

			var agentCommander = mAITeamCommander as IAgentAITeamCommander;
			if (agentCommander != null && agentCommander.CommandingAgent == aiAgent)
			{
				mCommanderCommandLevel = -1;
				mAITeamCommander = new NullAITeamCommander(this, mGameworldInstance, mRandomNumberGenerator);
				foreach (IAIAgent candidate in mAIAgents.OrderByDescending(a => a.AIAgentContext.AIBehaviourConfigurationComponent?.CommandLevel ?? -1))
				{
					var configuration = candidate.AIAgentContext.AIBehaviourConfigurationComponent;
					if (configuration != null && TryAssumeCommand(candidate, configuration))
					{
						break;
					}
				}
			}
		}

		public void OnInformationRelayed(IAIAgent agent)
		{
			mAITeamCommander.OnInformationRelayed(agent);
		}

		public IAIAgent GetActingAgent(List<IAIAgent> activatableAgents)
		{
			return InitiativeManagement.GetActingAgent(activatableAgents);
		}

		public void OnPrepareStartTurn()
		{
			InitiativeManagement.Clear();
		}

		public void OnPointOfInterestReported(PointOfInterest pointOfInterest)
		{
			mAITeamCommander.OnPointOfInterestReported(pointOfInterest);
		}

		public IEnumerator<IAIAgent> GetEnumerator()
		{
			return mAIAgents.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			return string.Format("AITeam[{0}] With {1} Agents in {2} Squads", Team.ID, mAIAgents.Count, mSquads.Count);
		}

		private bool TryAssumeCommand(IAIAgent aiAgent, AIBehaviourConfigurationComponent configuration)
		{
			var commander = AITeamCommanderResolver.GetCommander(configuration.CommanderTypeString, aiAgent, this, mGameworldInstance, mRandomNumberGenerator);
			if (commander == null)
			{
				return false;
			}
			mAITeamCommander = commander;
			mCommanderCommandLevel = configuration.CommandLevel;
			foreach (AISquad squad in mSquads.Values)
			{
				squad.InitializeCommand();
			}
			commander.OnCommandAssumed();
			return true;
		}

		/// <summary>
		/// A squad's saved data is found on the team data entity by squad id, and added there for a
		/// new squad.
		/// </summary>
		private AISquad GetOrCreateSquad(SquadSpawnInfo squadInfo)
		{
			string squadID = string.IsNullOrEmpty(squadInfo.SquadID) ? SquadSpawnInfo.DEFAULT_SQUAD_ID : squadInfo.SquadID;
			AISquad squad;
			if (mSquads.TryGetValue(squadID, out squad))
			{
				return squad;
			}
			var runtimeData = mTeamDataEntity.GetComponents<AISquadRuntimeDataComponent>().FirstOrDefault(a => a.Squad == squadID);
			if (runtimeData == null)
			{
				runtimeData = new AISquadRuntimeDataComponent { Team = Team.ID, Squad = squadID };
				mGameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(mTeamDataEntity, runtimeData);
			}
			squad = new AISquad(squadInfo, this, runtimeData, squadID == SquadSpawnInfo.DEFAULT_SQUAD_ID);
			mSquads[squadID] = squad;
			return squad;
		}

		/// <summary>
		/// The entity tagged with this team's ID, made from the commander data template when the
		/// team has none yet (the commanders look it up the same way).
		/// </summary>
		private Entity GetTeamDataEntity()
		{
			var entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
			var teamDataEntity = entitySystem.Query(entity => entity.TryGetComponent(out CommanderTeamReferenceComponent teamReferenceComponent)
			                                                  && teamReferenceComponent.TeamID == Team.ID).FirstOrDefault();
			if (teamDataEntity == null)
			{
				teamDataEntity = mGameworldInstance.EntityFactory.CreateEntityFromTemplateId(GameLogicIDs.TemplateIdentifiers.Commander);
				teamDataEntity.AddComponent(new CommanderTeamReferenceComponent { TeamID = Team.ID });
			}
			return teamDataEntity;
		}
	}
}
