using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Matchmaking;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Selection;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Campaign;
using Scene = RENSAREN.Client.Visualization.Campaign.Scene;
using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Paperdolls;
using UnityEngine;
using Xunit;
using static RENSAREN.Tests.CampaignMissionBuildTests; // BuildMission
using static RENSAREN.Tests.MissionFlowTests; // Fake<T>

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's visualization item factory: on the campaign's battle, as its layer builds
    /// it (CampaignMissionBuildTests), the turn, the mission end and the level changes move on only
    /// when the visualization manager's queue plays the factory's items; on a small battle of two
    /// teams of one agent each, what a spawn shows.
    /// </summary>
    [Collection("Engine")]
    public class CampaignItemFactoryTests : IDisposable
    {
        private const int StandardActions = 458754;

        public CampaignItemFactoryTests() { PlayerLoop.Reset(); }

        public void Dispose() { PlayerLoop.Reset(); }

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
        }

        /// <summary>
        /// A campaign started through its layer, running its small battle.
        /// </summary>
        private static (CampaignLayer, CampaignMissionInstance, List<string>) CreateCampaign()
        {
            var campaign = BuildMission(SmallBattleLevel());
            return (campaign.Layer, (CampaignMissionInstance)campaign.Mission, campaign.LoadedLevels);
        }

        /// <summary>
        /// Steps the campaign's update loop, the system layer's, for the given seconds.
        /// </summary>
        private static void Play(CampaignLayer campaign, float seconds)
        {
            for (var time = 0f; time < seconds; time += 0.5f)
                ((UpdateDispatcher)campaign.SystemLayer.UpdateDispatcher).Update(new DeltaTime(0.5f, 0.5f));
        }

        /// <summary>
        /// The loot window the battle's queue opens (on the merc's own body, as on a fallen
        /// teammate's) holds the player's turn: its end turn goes no further until the window's
        /// close, as the inventory screen calls it, sends the loot activity; then the AI's turn
        /// and the player's next one follow.
        /// </summary>
        [Fact]
        public void AnOpenLootWindowKeepsTheTurnUntilItsCloseSendsItsCommand()
        {
            var campaign = BuildMission(SmallBattleLevel());
            var mission = campaign.Mission;
            var merc = campaign.Level.Merc;
            // The inventory screen's layers and close, the panels' art and the paperdoll scene.
            var layers = Fake<IUnityUIManager>.New();
            layers.Handle = (name, args) => name == nameof(IUnityUIManager.GetLayer) ? Fake<IPrivivioUILayer>.New().Obj : null;
            Action close = null;
            var inventory = (Fake<IInventoryUiManager>)(object)((VisualizationManager)mission.VisualizationManager).InventoryUiManager;
            inventory.Handle = (name, args) => name == "get_" + nameof(IInventoryUiManager.UiManager) ? layers.Obj
                : name == nameof(IInventoryUiManager.SetInventoryCloseAction) ? close = (Action)args[0] : null;
            Codified("UI/Meta/Inventory/InventoryLayout");
            Codified("UI/Meta/Inventory/InventoryRow");
            Codified("UI/Items/InventoryItemPanel");
            Codified("UI/Meta/Inventory/CharacterInfoPanel", "RageBarMax");
            Codified("UI/Meta/Inventory/CharacterPanel", "Anchor_InventorySlots", "PaperdollGroup", "PaperdollGroup/Paperdoll", "Anchor_CharDetails");
            var root = new GameObject("Root");
            new GameObject("PaperdollRoot").AddComponent<PaperdollRootComponent>().transform.SetParent(root.transform);
            new GameObject("_CameraAnchor").transform.SetParent(root.transform);
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(root.transform);

            var gameworld = mission.GameworldInstance;
            using (new VisualizationUnitPublisher(gameworld))
                gameworld.VisualizationPublisher.Publish(gameworld.VisualizationItemFactory.CreateLootWindow(merc, merc));
            mission.InteractionServices.MissionCommands.EndTurn(GameLogicIDs.Activities.EndTeamTurn, merc);
            campaign.Frame(3);
            Assert.Equal(new[] { 0 }, campaign.Level.TurnsStarted);

            close();
            campaign.Frame(3);
            Assert.Equal(new[] { 0, 1, -1, 0 }, campaign.Level.TurnsStarted);
        }

        /// <summary>
        /// The blank prefab of the path with a code access and the nested ones named, as its
        /// view reads them.
        /// </summary>
        private static void Codified(string path, params string[] subAccesses)
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponent<Codify.CodeAccess>() != null)
                return;
            prefab.AddComponent<Codify.CodeAccess>();
            foreach (var subAccess in subAccesses)
                prefab.transform.Find(subAccess).gameObject.AddComponent<Codify.CodeAccess>();
        }

        /// <summary>
        /// A won battle's way back to the world map is in CampaignMissionBuildTests.
        /// </summary>
        [Fact]
        public void ALostBattleStaysAfterItsEndWasShown()
        {
            var (campaign, mission, levels) = CreateCampaign();
            Play(campaign, 1f);
            mission.GameworldInstance.MissionOutcomeTrackingSystem.Track(new VictoryEvaluationResultBuilder().WithMissionEnd(true).WithVictoriousTeams(1).Build());

            // The command after which the simulation finds the battle over.
            mission.InteractionServices.MissionCommands.EndTurn(GameLogicIDs.Activities.EndTeamTurn, mission.InteractionServices.Selection.ActiveEntity.Entity);
            Play(campaign, 1f);
            Assert.Equal(MissionOutcome.Defeat, mission.MissionOutcome);

            Play(campaign, 4.5f);
            Assert.Empty(levels);
        }

        [Fact]
        public void TheWorldMapLoadsTheBattleWhenTheQueueReachesIt()
        {
            var (campaign, mission, levels) = CreateCampaign();

            // As WorldMapSimulation.StartBattle publishes it.
            using (new VisualizationUnitPublisher(mission.GameworldInstance))
                mission.GameworldInstance.VisualizationItemFactory.PublishLoadLevelVisualizationItem("Battle01");
            Assert.Empty(levels);

            Play(campaign, 0.5f);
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
