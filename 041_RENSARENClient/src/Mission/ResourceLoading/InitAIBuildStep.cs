/*
 * Mission build step that attaches AI to the gameworld according to the level type. A world map
 * gets a meta-gameplay AI system built over factions and the world map hint system. Any other
 * level gets a battle AI system built over teams, agents and turn results. Each system gets the
 * context's random generator and communication target. Each is then registered as a turn phase
 * listener and an event interest, so the gameworld controller and communication target must exist
 * before this step runs.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class InitAIBuildStep : Mission.AMissionBuildStep
	{
		public InitAIBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", "InitAIBuildStep", "Execute"));
			bool isWorldMap = Context.Level.IsWorldMap;
			IRandomNumberGenerator randomNumberGenerator = Context.RandomNumberGenerator;
			if (isWorldMap)
			{
				InitWorldMapAI(randomNumberGenerator);
			}
			else
			{
				InitBattleMapAI(randomNumberGenerator);
			}

			OnFinishedCallback();
		}

		private void InitBattleMapAI(IRandomNumberGenerator randomNumberGenerator)
		{
			IGameworldInstance gameworld = Context.GameworldController.Gameworld;
			var teamRepository = new AITeamRepository(gameworld, randomNumberGenerator);
			var agentFactory = new AIAgentFactory(gameworld, randomNumberGenerator, Context.GameworldCommunicationTarget);
			var resultFactory = new AITurnResultFactory();
			var aiSystem = new AISystem(agentFactory, teamRepository, resultFactory, gameworld);
			// Only the battle system is added to the gameworld itself; the world map system is
			// connected only through the turn phases and event interest.
			gameworld.Add(aiSystem);
			gameworld.Simulation.AddTurnPhaseListener(aiSystem);
			gameworld.AddEventInterest(aiSystem);
		}

		private void InitWorldMapAI(IRandomNumberGenerator randomNumberGenerator)
		{
			IGameworldInstance gameworld = Context.GameworldController.Gameworld;
			var aiMetaGameplayAgentFactory = new AIMetaGameplayAgentFactory(gameworld, randomNumberGenerator, Context.GameworldCommunicationTarget);
			var aiFactionRepository = new AIFactionRepository(gameworld);
			// The hint system is looked up by type in the meta systems context.
			var aiMetaGameplaySystem = new AIMetaGameplaySystem(gameworld, aiFactionRepository, aiMetaGameplayAgentFactory, Context.MetaSystemsContext.Get<Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints.IWorldMapHintSystem>(), randomNumberGenerator);
			gameworld.Simulation.AddTurnPhaseListener(aiMetaGameplaySystem);
			gameworld.AddEventInterest(aiMetaGameplaySystem);
		}
	}
}
