using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Campaign;
using Scene = RENSAREN.Client.Visualization.Campaign.Scene;
using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's visualization item factory on a small battle: two teams of one agent each,
    /// the gameworld's rules (032's BattleSimulation) and the campaign visualization manager that
    /// plays what the gameworld records. The turn, the mission end and the level changes move on
    /// only when the manager's queue plays the factory's items.
    /// </summary>
    public class CampaignItemFactoryTests
    {
        private const int StandardActions = 458754;

        private static object Forward(Action action) { action(); return null; }

        /// <summary>
        /// Spends the agent's standard actions, as the end turn skill does.
        /// </summary>
        private sealed class SpendActionsCommand : ICommand
        {
            private readonly Entity mAgent;
            public SpendActionsCommand(Entity agent) { mAgent = agent; }
            public int AgentId => mAgent.Id;
            public string CommandTraceInfo => nameof(SpendActionsCommand);
            public void Execute(ICommandContext context) { mAgent.GetComponent<StatusValueContainer>().SetModifiedValue(StandardActions, 0); }
        }

        private sealed class CampaignBattle
        {
            public readonly EntitySystem EntitySystem = new EntitySystem();
            public readonly VisualizationManager VisualizationManager;
            public readonly UpdateDispatcher UpdateDispatcher = new UpdateDispatcher(false);
            public readonly GameworldInstance Gameworld;
            public readonly BattleSimulation Simulation;
            public readonly VisualizationItemFactory Factory;
            public readonly Team PlayerTeam;
            public readonly Entity Merc;

            public CampaignBattle(IGameStateController gameStateController)
            {
                var environment = EntitySystem.CreateEntity();
                EntitySystem.Register(environment);
                EntitySystem.AddComponent(environment, new StatusValueContainer { new StatusValue(524291, 0) });
                Merc = CreateAgent();
                var teams = new TeamInfoComponent();
                PlayerTeam = new TeamBuilder().SetTeamId(0).AddHumanPlayer(1).WithMembers(Merc).Build();
                teams.Add(PlayerTeam);
                teams.Add(new TeamBuilder().SetTeamId(1).SetAIControlled(true).WithMembers(CreateAgent()).Build());
                EntitySystem.AddComponent(environment, teams);
                EntitySystem.AddComponent(environment, new PlayerInfoComponent(new MatchConfiguration
                {
                    Teams = new List<MatchConfigurationTeam>
                    {
                        new MatchConfigurationTeam(new HumanPlayer { ID = 1 }) { ID = 0 },
                        new MatchConfigurationTeam(new AIControlledPlayer { ID = 2 }) { ID = 1 }
                    }
                }));

                var metaSystemsContext = new MetaSystemsContext { EntitySystem = EntitySystem, EventSystem = new EventSystem(), GameStateController = gameStateController };
                Gameworld = new GameworldInstance
                {
                    MetaSystemsContext = metaSystemsContext, EnvironmentEntity = environment, VisualizationPublisher = new VisualizationPublisher(),
                    GameworldPresentationSystem = new CompositeGameworldPresentationSystem(), MissionOutcomeTrackingSystem = new MissionOutcomeTrackingSystem(environment)
                };
                Gameworld.TriggerSystem = new TriggerSystem(Gameworld);
                Simulation = new BattleSimulation(Gameworld, new XORShiftRandomNumberGenerator());
                Gameworld.Simulation = Simulation;

                // The scene of the local player, who controls team 0.
                var scene = new Scene(EntitySystem, MissionFlowTests.Fake<IVisualEntityRegistry>.New().Obj, MissionFlowTests.Fake<IInteractionServices>.New().Obj,
                    null, null, null, new List<int> { 0 }, null, null, MissionFlowTests.Fake<IMissionViewModel>.New().Obj);
                VisualizationManager = new VisualizationManager(null, null, null, Gameworld, scene);
                Factory = new VisualizationItemFactory(Gameworld, scene, VisualizationManager, null, null, null, UpdateDispatcher, null);
                Gameworld.VisualizationItemFactory = Factory;
                // As the mission's build step joins them: the manager plays every recorded unit.
                Gameworld.AddGameworldFeedbackSystem(VisualizationManager);
                VisualizationManager.Start(null);
                Simulation.Start();
            }

            private Entity CreateAgent()
            {
                var agent = EntitySystem.CreateEntity();
                EntitySystem.Register(agent);
                EntitySystem.AddComponent(agent, new StatusValueContainer { new StatusValue(StandardActions, 2) });
                EntitySystem.AddComponent(agent, new PositionComponent(new IntVector2D(agent.Id, 0), new IntVector2D(0, 1)));
                EntitySystem.AddComponent(agent, new TileOccupationComponent());
                return agent;
            }

            public int CurrentTeam => Simulation.CurrentGroup.ID;

            /// <summary>
            /// Steps the game's frames for the given seconds.
            /// </summary>
            public void Play(float seconds)
            {
                for (var time = 0f; time < seconds; time += 0.5f)
                {
                    var step = new DeltaTime(0.5f, 0.5f);
                    UpdateDispatcher.Update(step);
                    VisualizationManager.Update(step);
                }
            }
        }

        /// <summary>
        /// A campaign whose mission controller runs the given mission: the layer is built as the
        /// launcher builds it, and the members that its Instantiate and StartNewCampaign set (they
        /// need the static data and the scene's dialogue objects) are set as they leave them.
        /// </summary>
        private static (CampaignLayer, CampaignMissionInstance, List<string>) CreateCampaign()
        {
            var gameworldController = MissionFlowTests.Fake<IGameworldController>.New();
            Action onLeave = null;
            gameworldController.Handle = (name, args) => name == nameof(IGameworldController.SetLeaveMissionCallback) ? Forward(() => onLeave = (Action)args[0])
                : name == nameof(IGameworldController.LeaveMission) ? Forward(onLeave) : null;
            var target = MissionFlowTests.Fake<IGameworldCommunicationTarget>.New();
            target.Handle = (name, args) => name == nameof(IGameworldCommunicationTarget.LeaveMission) ? Forward(() => gameworldController.Obj.LeaveMission((int[])args[0])) : null;
            var mission = new CampaignMissionInstance(gameworldController.Obj, target.Obj, MissionFlowTests.Fake<IRuntimeLevel>.New().Obj, new DefaultMissionResourceManager(() => { }));

            var startedLevels = new List<string>();
            var missionController = MissionFlowTests.Fake<IMissionController>.New();
            missionController.Handle = (name, args) => name == "get_Mission" ? mission
                : name == nameof(IMissionController.StartMission) ? Forward(() => startedLevels.Add(((StartLevelEvent)args[0]).LevelName)) : null;

            var campaign = new CampaignLayer(null, null, null, null, null, null);
            var campaignEntity = new Entity(1000);
            campaignEntity.AddComponent(new WorldMapComponent { LevelName = "WorldMap" });
            typeof(CampaignLayer).GetProperty(nameof(CampaignLayer.MissionController)).SetValue(campaign, missionController.Obj);
            typeof(CampaignLayer).GetField("mCampaignEntity", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(campaign, campaignEntity);
            typeof(CampaignLayer).GetField("mMissionStarter", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(campaign, new MissionStarter(missionController.Obj));
            new EventSystem().Register(campaign);
            return (campaign, mission, startedLevels);
        }

        [Fact]
        public void AnOpenLootWindowKeepsTheTurnUntilItsCloseSendsItsCommand()
        {
            var battle = new CampaignBattle(null);
            // LootVisualizationItem blocks on open, and unblocks on close before the loot activity
            // goes out as a command.
            battle.VisualizationManager.BlockContinueEndTurn(true);
            battle.Simulation.Execute(new SpendActionsCommand(battle.Merc));
            battle.Play(1f);
            Assert.Equal(0, battle.CurrentTeam);

            battle.VisualizationManager.BlockContinueEndTurn(false);
            battle.Simulation.Execute(new SpendActionsCommand(battle.Merc));
            battle.Play(1f);
            Assert.Equal(1, battle.CurrentTeam);
        }

        /// <summary>
        /// A won battle's way back to the world map is in CampaignMissionBuildTests.
        /// </summary>
        [Fact]
        public void ALostBattleStaysAfterItsEndWasShown()
        {
            var (campaign, mission, levels) = CreateCampaign();
            var battle = new CampaignBattle(campaign);
            battle.Gameworld.MissionOutcomeTrackingSystem.Track(new VictoryEvaluationResultBuilder().WithMissionEnd(true).WithVictoriousTeams(1).Build());

            // The command after which the simulation finds the battle over.
            battle.Simulation.Execute(new SpendActionsCommand(battle.Merc));
            battle.Play(1f);
            Assert.Equal(MissionOutcome.Defeat, mission.MissionOutcome);

            battle.Play(4.5f);
            Assert.Empty(levels);
        }

        [Fact]
        public void TheWorldMapLoadsTheBattleWhenTheQueueReachesIt()
        {
            var (campaign, mission, levels) = CreateCampaign();
            var battle = new CampaignBattle(campaign);

            // As WorldMapSimulation.StartBattle publishes it.
            using (new VisualizationUnitPublisher(battle.Gameworld))
                battle.Factory.PublishLoadLevelVisualizationItem("Battle01");
            Assert.Empty(levels);

            battle.Play(0.5f);
            Assert.Equal(new[] { "Battle01" }, levels);
            Assert.Equal(MissionOutcome.Abort, mission.MissionOutcome);
        }

        [Fact]
        public void ASpawnedCharacterJoinsTheTeamListWithItsActionsAndFollowsTheirChanges()
        {
            var battle = new CampaignBattle(null);
            var merc = battle.Merc;
            battle.EntitySystem.AddComponent(merc, new GameplayPropertiesComponent { IsActivatable = true });
            battle.EntitySystem.AddComponent(merc, new HealthStateComponent());
            battle.EntitySystem.AddComponent(merc, new ConsciousnessStateComponent());

            battle.Factory.CreateCharacterSpawnItem(new CharacterSpawnVisualizationData(merc, PerceptionResult.Empty, new IntVector2D(1, 0), new IntVector2D(0, 1)));

            // The team list, as the selection hands it the active team.
            var visualMerc = MissionFlowTests.Fake<IGenericVisualEntity>.New();
            visualMerc.Handle = (name, args) => name == "get_Entity" ? merc : null;
            var teamList = new ActiveTeam(1, battle.EntitySystem, ActiveTeamType.Battle);
            teamList.ActiveTeamChanged(battle.PlayerTeam, new[] { visualMerc.Obj }, new IGenericVisualEntity[0], null, MissionFlowTests.Fake<ISelection>.New().Obj);
            var member = teamList.TeamEntities.Single();
            Assert.Equal(2, member.StandardActions.Value);

            var spent = merc.GetComponent<StatusValueContainer>().SetModifiedValue(StandardActions, 0);
            battle.Factory.CreateStatusValueUpdate(merc, spent).Start();
            Assert.Equal(0, member.StandardActions.Value);
        }
    }
}
