using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using PixelCrushers.DialogueSystem;
using RENSAREN.Client;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Dialogue;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Mission.ResourceLoading;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Keyboard;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.Utility;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;
using Xunit;
using IInventoryVisualEntity = RENSAREN.Client.Visualization.IInventoryVisualEntity;
using IComponent = RENSAREN.Core.Compatibility.Components.IComponent;
using CharacterController = RENSAREN.UnityCommons.CharacterControls.CharacterController;
using AgentStatusValues = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.AgentStatusValues;
using AnimatorParameterSettings = RENSAREN.UnityCommons.CharacterControls.AnimatorParameterSettings;
using MissionController = RENSAREN.Client.Mission.ResourceLoading.MissionController;
using static RENSAREN.Tests.MissionFlowTests; // Fake<T>

namespace RENSAREN.Tests
{
    /// <summary>
    /// A campaign battle loaded through CampaignLayer and built by its mission controller from a
    /// small level's data (a 3x3 grid, the player's team and an AI team), on the engine stand-in
    /// with the level's game camera. The screens come from a UI factory that answers at once; the
    /// build step sets the campaign's item factory.
    /// </summary>
    [Collection("Engine")]
    public class CampaignMissionBuildTests
    {
        private const int PlayerId = 1;
        private const int EnvironmentTemplateId = 721504;
        private const int SavedCommandSequenceId = 5;
        private const int MercTemplateId = 721506;
        private const int PickUpBodyActivity = 721508;
        private const int DropBodyActivity = 721509;
        private const int CrateTemplateId = 721511;
        private const int LootActivity = 721512;
        private const int UpToOneActionActivity = 721514;
        private const int AreaActivity = 721515;

        /// <summary>
        /// Places the campaign's mercenary in the player's team 0 before a battle's simulation
        /// starts (where the level's spawns place it), and notes the teams whose turns start.
        /// </summary>
        internal sealed class LevelMercenary : IEventListener<GameworldInstanceCreatedEvent>, IEventListener<TurnPhaseChangedEvent>
        {
            public Entity Merc;
            public Entity Weapon;
            public readonly List<int> TurnsStarted = new List<int>();

            public void On(GameworldInstanceCreatedEvent eventData)
            {
                if (eventData.GameworldInstance.LevelInformations.IsWorldMap)
                    return;
                var entitySystem = eventData.GameworldInstance.MetaSystemsContext.EntitySystem;
                var team = eventData.GameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>()[0];
                Merc = entitySystem.GetEntitiesAndComponent<IsPlayerAgentComponent>().Single().Key;
                entitySystem.AddComponent(Merc, new PositionComponent(new IntVector2D(1, 1), new IntVector2D(0, 1)));
                entitySystem.AddComponent(Merc, new TileOccupationComponent());
                // The weapon the mercenary brings from the campaign, in its hands.
                Weapon = entitySystem.CreateEntity();
                entitySystem.Register(Weapon);
                entitySystem.AddComponent(Weapon, new ItemInfoComponent());
                entitySystem.AddComponent(Weapon, new StatusValueContainer());
                Merc.GetComponent<CurrentSelectedItemComponent>().Entity = Weapon;
                Merc.GetComponent<SlotsComponent>().Slots.Add(1, new Slot { Id = 1, InventorySize = 2 });
                eventData.GameworldInstance.MetaSystemsContext.InventorySystem.TryAdd(Weapon, Merc);
                entitySystem.AddComponent(Merc, new TeamComponent(team));
                team.Add(Merc);
            }

            public void On(TurnPhaseChangedEvent eventData)
            {
                if (eventData.NewPhase == TurnPhase.SimulationStartTurn)
                    TurnsStarted.Add(eventData.Group.ID);
            }
        }

        /// <summary>
        /// The launcher's part that runs the input manager's coroutines.
        /// </summary>
        private sealed class Coroutines : MonoBehaviour, RENSAREN.UnityCommons.ICoroutineService
        {
        }

        /// <summary>
        /// What the campaign holds around one mission build.
        /// </summary>
        internal sealed class Campaign
        {
            public CampaignLayer Layer;
            public MetaSystemsContext MetaSystemsContext;
            public UpdateDispatcher UpdateDispatcher;
            public MissionController MissionController;
            public Fake<ISavegameManager> SavegameManager;
            public Fake<IMainMenuManager> MainMenuManager;
            public RENSAREN.Client.ViewModels.IBattleViewModel BattleViewModel;
            public Dictionary<string, Delegate> MultiplayerEvents;
            public LevelMercenary Level;
            public List<string> LoadedLevels;

            public IMissionInstance Mission => MissionController.Mission;

            public void Frame(int count = 1)
            {
                for (int i = 0; i < count; i++)
                    UpdateDispatcher.Update(new DeltaTime(0.1f, 0.1f));
            }
        }

        private static IPromise<T> Resolved<T>(T value) { return new Promise<T>().Set(value); }

        private static IStaticData StaticData(Action<Composite, ActivityData> addWorldMap)
        {
            var environment = new EntityTemplate { Id = EnvironmentTemplateId, InternalName = "Environment" };
            environment.Add(new TeamInfoComponent());
            // The level's objects spawned so far, by unique id.
            environment.Add(new SpawnedWorldObjectsComponent());
            var statusValues = new StatusValueContainer();
            statusValues.Add(new StatusValue(524291, 0));
            statusValues.Add(new StatusValue(524288, 0));
            environment.Add(statusValues);
            // The AI team's data, which the AI makes for each of its teams.
            var commanderData = new EntityTemplate { Id = 721505, InternalName = "CommanderData" };
            commanderData.Add(new StatusValueContainer());
            // The campaign's state and its mercenary, as a new campaign makes them.
            var campaign = new EntityTemplate { Id = 720898, InternalName = "Campaign" };
            campaign.Add(new StatusValueContainer { new StatusValue(1638400, 0), new StatusValue(1638404, 12) });
            campaign.Add(new CampaignDataComponent());
            campaign.Add(new WorldMapComponent { LevelName = "WorldMap" });
            var merc = new EntityTemplate { Id = MercTemplateId, InternalName = "Merc" };
            merc.Add(new StatusValueContainer
            {
                new StatusValue(AgentStatusValues.StandardActions, 2), new StatusValue(AgentStatusValues.MovementActions, 2),
                new StatusValue(AgentStatusValues.RestingActions, 0), new StatusValue(AgentStatusValues.Health, 10),
                new StatusValue(AgentStatusValues.BaseFirearmChanceToHit, 1)
            });
            merc.Add(new HealthStateComponent { States = { new StateDefinition { Id = GameLogicIDs.States.Healthy } }, InitialStateId = GameLogicIDs.States.Healthy });
            merc.Add(new ConsciousnessStateComponent { States = { new StateDefinition { Id = GameLogicIDs.States.Conscious } }, InitialStateId = GameLogicIDs.States.Conscious });
            merc.Add(new GameplayPropertiesComponent { IsActivatable = true });
            merc.Add(ControlComponent.CreateForHumanPlayer(PlayerId));
            merc.Add(new CurrentSelectedItemComponent());
            merc.Add(new SlotsComponent());
            merc.Add(new SkillLoadoutComponent());
            merc.Add(new IsPlayerAgentComponent());
            merc.Add(new TemplateReferenceComponent { Reference = MercTemplateId, Name = "Merc" });
            var gameData = new Composite();
            gameData.Add(environment);
            gameData.Add(commanderData);
            gameData.Add(campaign);
            gameData.Add(merc);
            gameData.Add(new ExpectedCommandSequence { Id = SavedCommandSequenceId });
            // The activities the simulation's start, every skill's end, every turn's and every
            // round's end, the remaining hostiles' count, the battle's clean-up of the player's
            // agents and the selection's camera moves run, empty here, and the end turn button's.
            var activities = new ActivityData();
            foreach (var activityId in new[] { GameLogicIDs.Activities.SpawnInventoryItems, GameLogicIDs.TriggerActivities.StartMapSetCurrentRoundValue,
                GameLogicIDs.Activities.GetUpFromFallenStance, GameLogicIDs.Activities.LeaveSideStepping, GameLogicIDs.TriggerActivities.RaiseRoundValue,
                393242, GameLogicIDs.Activities.BattleCleanup, 393523, 393527, 393528, 99961 })
                activities.Add(new Activity { Id = activityId });
            activities.Add(new Activity { Id = GameLogicIDs.Activities.EndTeamTurn, Calculation = new EndTeamTurnCalculation() });
            // The carry skill's two activities.
            activities.Add(new Activity { Id = PickUpBodyActivity, Calculation = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation.ForEachTargetCalculation { InnerCalculation = new BodyPickUpCalculation() } });
            activities.Add(new Activity { Id = DropBodyActivity, Calculation = new BodyDropDownCalculation() });
            // A crate of the level's and the container a body's loot is gathered in, each with the
            // slot the loot window shows, and the loot skill's activity.
            foreach (var containerTemplateId in new[] { CrateTemplateId, 2163400 })
            {
                var container = new EntityTemplate { Id = containerTemplateId, InternalName = "Container" };
                container.Add(new SlotsComponent { Slots = { { 2293860, new Slot { Id = 2293860, InventorySize = 4 } } } });
                gameData.Add(container);
            }
            activities.Add(new Activity { Id = LootActivity, Calculation = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation.ForEachTargetCalculation { InnerCalculation = new OpenLootWindowCalculation() } });
            // A skill that costs up to one standard action.
            activities.Add(new Activity { Id = UpToOneActionActivity, Cost = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs.UpToStandardActionsCost { TargetedActionCost = 1 } });
            // A skill on the cells around its target position.
            activities.Add(new Activity { Id = AreaActivity, PreCalculation = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection.CircularAreaTargetSelectionAny { Radius = 1 } });
            addWorldMap?.Invoke(gameData, activities);
            var globals = new Composite();
            globals.Add(activities);
            return new StaticData(new Dictionary<string, IComposite>
            {
                { Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData.StaticData.DATA_GAMEDATA, gameData },
                { Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData.StaticData.DATA_GLOBALS, globals },
            });
        }

        /// <summary>
        /// A 3x3 battle map: the player's team 0 and the AI's team 1.
        /// </summary>
        internal static IRuntimeLevel SmallBattleLevel(params InteractiveObjectDefinition[] interactiveObjects)
        {
            var cells = new List<Cell>();
            for (int id = 0; id < 9; id++)
                cells.Add(new Cell { Id = id, Links = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Link[0] });
            var level = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level
            {
                Grid = new Grid { Width = 3, Height = 3, CellLength = 1f, Cells = cells.ToArray() },
                TeamDefinitions = new[]
                {
                    new TeamDefinition { ID = 0, HostileTeams = new[] { 1 } },
                    new TeamDefinition { ID = 1, AIControlled = true, HostileTeams = new[] { 0 } },
                },
                InteractiveObjects = interactiveObjects,
            };
            return RuntimeLevel("SmallBattle", level);
        }

        /// <summary>
        /// The level's data under its name; its bundle holds no scene of its own, and the portrait
        /// scene loads at once.
        /// </summary>
        private static IRuntimeLevel RuntimeLevel(string name, Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level level)
        {
            var sceneLoader = Fake<ISceneLoader>.New();
            sceneLoader.Handle = (method, args) => { ((Action)args[1])(); return null; };
            return new RuntimeLevel(LevelData.CreateFromSerializableLevel(name, level),
                new AssetBundleWrapper(AssetBundle.LoadFromMemory(new byte[1])), sceneLoader.Obj);
        }

        /// <summary>
        /// A new campaign with its mercenary, its layer instantiated as the main menu does over
        /// the test's system and profile layers: the static data, the screens, input, the update
        /// loop and the runtime platform's level loader, which gives the test's level.
        /// </summary>
        private static Campaign StartCampaign(IRuntimeLevel level, Action<Composite, ActivityData> addWorldMap = null)
        {
            var savegameManager = Fake<ISavegameManager>.New();
            savegameManager.Handle = (name, args) => name == nameof(ISavegameManager.SaveAuto) ? Resolved(new Nothing()) : null;
            var systemUi = Fake<ISystemUIViewModel>.New();
            systemUi.Handle = (name, args) => name == "get_" + nameof(ISystemUIViewModel.GenericLoadingScreenViewModel)
                ? Fake<IGenericLoadingScreenViewModel>.New().Obj : null;
            // Input as CampaignUnityLauncher makes and joins it, on its coroutines, over the scene's mouse cursor.
            new GameObject("MouseCursor").AddComponent<UnityEngine.UI.Image>();
            var inputManager = new InputManager(1, new GameObject("CampaignUnityLauncher").AddComponent<Coroutines>());
            var unityFunctions = new InputUnityFunctionWrapper();
            var mouseButtons = new MouseInputBehavior(new MouseButtonController(inputManager, 0), new MouseButtonController(inputManager, 1), new MouseButtonController(inputManager, 2));
            var inputController = new InputController(unityFunctions, new MouseInputController(unityFunctions, mouseButtons, inputManager),
                new KeyboardInputController(unityFunctions, new KeyObserverFactory()));
            inputManager.SetInputController(inputController);
            var updateDispatcher = new UpdateDispatcher(false);
            var loadedLevels = new List<string>();
            var levelLoader = Fake<ILevelLoader>.New();
            levelLoader.Handle = (name, args) =>
            {
                loadedLevels.Add(((LevelDataDefinition)args[0]).LevelName);
                if (loadedLevels.Last() == level.Name)
                    ((Action<LoadResult<IRuntimeLevel>>)args[1])(new LoadResult<IRuntimeLevel>(level));
                return null;
            };
            var runtimePlatform = Fake<IRuntimePlatform>.New();
            runtimePlatform.Handle = (name, args) => name == nameof(IRuntimePlatform.CreateLevelLoader) ? levelLoader.Obj : null;
            var staticData = StaticData(addWorldMap);
            Campaign campaign = null;
            var systemLayer = Fake<ISystemLayer>.New();
            systemLayer.Handle = (name, args) => name switch
            {
                "get_StaticData" => staticData, "get_UIFactory" => UiFactory(battleViewModel => campaign.BattleViewModel = battleViewModel), "get_SystemUIViewModel" => systemUi.Obj, "get_InputManager" => inputManager,
                "get_InputController" => inputController, "get_AudioEngine" => Fake<Dalvevio.Audio.IAudioEngine>.New().Obj, "get_BaseConfiguration" => new BaseConfiguration(),
                "get_UpdateDispatcher" => updateDispatcher, "get_RuntimePlatform" => runtimePlatform.Obj, _ => null
            };
            var multiplayerEvents = new Dictionary<string, Delegate>();
            var multiplayerManager = Fake<IMultiplayerManager>.New();
            multiplayerManager.Handle = (name, args) => name.StartsWith("add_") ? multiplayerEvents[name.Substring(4)] = (Delegate)args[0] : null;
            var mainMenuManager = Fake<IMainMenuManager>.New();
            var profileLayer = Fake<IProfileLayer>.New();
            profileLayer.Handle = (name, args) => name switch
            {
                "get_SavegameManager" => savegameManager.Obj, "get_MultiplayerManager" => multiplayerManager.Obj, "get_MainMenuManager" => mainMenuManager.Obj,
                "get_ViewModel" => Fake<IProfileUIViewModel>.New().Obj, "get_AchievementStorage" => Fake<IAchievementStorage>.New().Obj, _ => null
            };
            // The storage the achievements are written to.
            var storage = Fake<ISavegameStorage>.New();
            storage.Handle = (name, args) => name == nameof(ISavegameStorage.Write) ? Resolved(new Nothing()) : null;
            // The scene's dialogue callbacks, which the campaign's dialogue manager joins.
            new GameObject("DialogueManager").AddComponent<DialogueEventCallbacks>();

            var layer = new CampaignLayer(systemLayer.Obj, profileLayer.Obj, () => { }, Fake<IOverGuiCheck>.New().Obj, Fake<IPlatform>.New().Obj, storage.Obj);
            layer.Instantiate();
            layer.StartNewCampaign(0, new[] { MercTemplateId }, new int[0]);
            var levelMercenary = new LevelMercenary();
            layer.MetaSystemsContext.EventSystem.Register(levelMercenary);

            // The level camera, as the level's scene holds it, and the parts the picker's prefabs hold.
            new GameObject("GameCamera").AddComponent<GameCameraUnityComponent>();
            PrefabWith<MeshRenderer>("Prefabs/Map/GroundConeProjection");
            PrefabWith<MeshFilter>("Prefabs/Map/LineRenderer");
            PrefabWith<MeshRenderer>("Prefabs/Map/PathTargetPoint");
            PrefabWith<MeshRenderer>("Prefabs/Map/PathTargetQuad");
            PrefabWith<MeshRenderer>("Prefabs/Map/SoundWaveGroundAreaProjector");
            PrefabWith<MeshRenderer>("Prefabs/Map/NearViewConeProjection");
            PrefabWith<MeshRenderer>("Prefabs/Map/FarViewConeProjection");
            PrefabWith<LineRenderer>("Prefabs/Map/AimLineRenderer");
            CharacterPrefab("Prefabs/Templates/Merc");

            return campaign = new Campaign { Layer = layer, MetaSystemsContext = layer.MetaSystemsContext, UpdateDispatcher = updateDispatcher,
                MissionController = (MissionController)layer.MissionController, SavegameManager = savegameManager, MainMenuManager = mainMenuManager,
                MultiplayerEvents = multiplayerEvents, Level = levelMercenary, LoadedLevels = loadedLevels };
        }

        /// <summary>
        /// The campaign's battle on the level, loaded through the layer as the world map loads a
        /// battle (or opened from the savegame), built and started by its mission controller.
        /// </summary>
        internal static Campaign BuildMission(IRuntimeLevel level, ISavegameSnapshotStorage savegame = null)
        {
            var campaign = StartCampaign(level);
            if (savegame == null)
                campaign.Layer.LoadBattle(level.Name);
            else
                campaign.Layer.OpenLoadedMap(level.Name, savegame);
            // The levels loaded from here on.
            campaign.LoadedLevels.Clear();
            return campaign;
        }

        /// <summary>
        /// The blank prefab the resources give for the path, as the picker loads it, with the part
        /// its code reads.
        /// </summary>
        private static void PrefabWith<T>(string path) where T : Component
        {
            var prefab = (GameObject)Resources.Load(path);
            if (prefab.GetComponent<T>() != null)
                return;
            var part = prefab.AddComponent<T>();
            if (part is Renderer renderer)
                renderer.sharedMaterial = new Material(Shader.Find("Standard"));
        }

        /// <summary>
        /// The character template's blank prefab with the parts a character's prefab holds.
        /// </summary>
        private static void CharacterPrefab(string path)
        {
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponent<CharacterController>() != null)
                return;
            prefab.AddComponent<Animator>();
            prefab.AddComponent<CapsuleCollider>();
            prefab.AddComponent<CharacterController>().AnimatorParameterSettings = new AnimatorParameterSettings[0];
        }

        /// <summary>
        /// The battle screen is handed its view model, as BattleUIScene takes it.
        /// </summary>
        private static IUserInterfaceElementFactory UiFactory(Action<RENSAREN.Client.ViewModels.IBattleViewModel> battleScreen)
        {
            // The paperdoll scene's render, from the scene's paperdoll root.
            var paperdoll = Fake<IPaperdollManager>.New();
            paperdoll.Handle = (name, args) => name == nameof(IPaperdollManager.SetupPaperdoll) ? new PaperdollSceneData(UnityEngine.SceneManagement.SceneManager.GetActiveScene()) : null;
            var uiFactory = Fake<IUserInterfaceElementFactory>.New();
            uiFactory.Handle = (name, args) =>
            {
                if (name == nameof(IUserInterfaceElementFactory.CreateBattleUserInterface))
                    battleScreen((RENSAREN.Client.ViewModels.IBattleViewModel)args[0]);
                // The world map's screen gives the node manager its scene's root for the agents' figures.
                if (name == nameof(IUserInterfaceElementFactory.CreateWorldMapUserInterface))
                    ((IVisualNodeManager)args[2]).InitializeWorldMap(null, new GameObject("AgentRoot"), null);
                return name == nameof(IUserInterfaceElementFactory.CreateInventoryManager) ? Fake<IInventoryUiManager>.New().Obj
                    : name == nameof(IUserInterfaceElementFactory.CreatePaperdollManager) ? Resolved(paperdoll.Obj)
                    : name == nameof(IUserInterfaceElementFactory.CreateBattleUserInterface) || name == nameof(IUserInterfaceElementFactory.CreateWorldMapUserInterface)
                        ? Resolved(Fake<IUserInterfaceScene>.New().Obj)
                    : null;
            };
            return uiFactory.Obj;
        }

        /// <summary>
        /// A new campaign's way onto its world map, as the intro's end takes it (no story battle on
        /// the start node): the world map's start spawns the player's party on its node, and the
        /// simulation reads that node from the party for its battle checks, first at its start,
        /// then when the layer runs the post-battle turn end, after which the player's faction
        /// starts its turn again. The party's figure goes when a calculation despawns the party.
        /// </summary>
        [Fact]
        public void TheWorldMapStartsWithThePlayersPartyOnItsNodeAndRunsThePlayersTurns()
        {
            PlayerLoop.Reset();
            // The world map's node graph, one start node from the resources.
            var nodeGraph = System.IO.Path.Combine(Resources.Folder, "NodeGraph");
            System.IO.Directory.CreateDirectory(nodeGraph);
            System.IO.File.WriteAllText(System.IO.Path.Combine(nodeGraph, "Start.json"), "{\"Template\": " + GameLogicIDs.NodeTemplates.DefaultNode + "}");
            try
            {
                var worldMap = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Level
                {
                    IsWorldMap = true,
                    Grid = new Grid { Width = 1, Height = 1, CellLength = 1f, Cells = new[] { new Cell { Id = 0, Links = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization.Link[0] } } },
                    TeamDefinitions = new TeamDefinition[0],
                };
                var level = RuntimeLevel("WorldMap", worldMap);
                const int despawnAgentActivity = 721513;
                var campaign = StartCampaign(level, (gameData, activities) =>
                {
                    // The start node spawns the player's party, which belongs to the player's faction.
                    const int partyTemplateId = 721510;
                    var node = new EntityTemplate { Id = GameLogicIDs.NodeTemplates.DefaultNode, InternalName = "Node" };
                    node.Add(new GraphNodeComponent());
                    node.Add(new NodeSpawnComponent { IsPlayerSpawn = true, TemplateId = partyTemplateId });
                    var party = new EntityTemplate { Id = partyTemplateId, InternalName = "PlayerParty" };
                    party.Add(new WorldMapAgentComponent { IsPlayer = true });
                    var faction = new EntityTemplate { Id = GameLogicIDs.Factions.AIM, InternalName = "AIM" };
                    faction.Add(new TemplateReferenceComponent { Reference = GameLogicIDs.Factions.AIM });
                    gameData.Add(node);
                    gameData.Add(party);
                    gameData.Add(faction);
                    // The world map's start spawn and its world tick, empty here.
                    activities.Add(new Activity { Id = GameLogicIDs.Activities.SpawnWorldMapEntities, Calculation = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay.WorldMapInitialSpawnCalculation() });
                    activities.Add(new Activity { Id = 393522 });
                    activities.Add(new Activity { Id = despawnAgentActivity, Calculation = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.MetaGameplay.DespawnWorldMapAgentCalculation() });
                });
                // The party's prefab with the controller its figure reads.
                Resources.Load<GameObject>("Prefabs/Templates/PlayerParty").AddComponent<RENSAREN.UnityCommons.Gameplay.Levelrepresentation.MetaAgentControllerComponent>();

                campaign.Layer.CheckForStoryBattle("Start");
                Assert.Equal(new[] { "WorldMap" }, campaign.LoadedLevels);
                Assert.True(campaign.Mission.GameworldInstance.Simulation.IsRunning);
                campaign.Frame(3);
                Assert.Equal(new[] { GameLogicIDs.Factions.AIM, GameLogicIDs.Factions.AIM }, campaign.Level.TurnsStarted);

                var registry = campaign.Mission.InteractionServices.VisualEntityRegistry;
                var party = campaign.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<WorldMapAgentComponent>().Single().Key;
                // The party has its figure, which its despawn by the calculation takes away.
                Assert.True(registry.ExistsAs<RENSAREN.Client.Visualization.IVisualMetaAgentEntity>(party.Id));
                RunActivity(campaign, despawnAgentActivity, party);
                Assert.False(registry.Exists(party.Id));
            }
            finally
            {
                System.IO.Directory.Delete(nodeGraph, true);
                PlayerLoop.Reset();
            }
        }

        [Fact]
        public void BattleBuildSetsTheVisualHalfAndThePlayersTurnGoesFromTheEndTurnButtonThroughTheAIsTurnBackToTheNextCommand()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;

                Assert.NotNull(mission);
                Assert.NotNull(mission.InteractionServices);
                Assert.NotNull(mission.AudioManager);
                Assert.Same(mission.VisualizationManager, mission.InteractionServices.Selection.VisualizationManager);
                // The dialogue's client functions are there for the dialogue scripts.
                Lua.Run("JanShowAlert('Alert')");
                Assert.Equal("Alert", DialogueManager.LastAlert);

                // The first round started with the player's team: its turn's autosave was recorded
                // by the gameworld and plays in the visualization manager's queue.
                var simulation = mission.GameworldInstance.Simulation;
                Assert.False(simulation.CurrentGroup.IsAIControlled);
                Assert.DoesNotContain("SaveAuto", campaign.SavegameManager.Calls);
                campaign.Frame(3);
                Assert.Contains("SaveAuto", campaign.SavegameManager.Calls);

                // The level's mercenary got its visual with the visual state the team list reads,
                // and the battle screen took it in: its view models are set.
                var merc = campaign.Level.Merc;
                Assert.True(merc.HasComponent<RENSAREN.Client.Mission.State.CharacterVisualStateComponent>());
                Assert.NotNull(mission.InteractionServices.VisualEntityRegistry.Get<RENSAREN.Client.Visualization.IVisualEntity>(merc.Id).CharacterViewModel);

                // The first turn's storyboard made the player's team the selection's active team, so
                // the end turn button's call through the selection goes out as the mission's command;
                // when the queue plays its continue/end step, the AI's team 1 and the loot team take
                // their turns on the selection and the player's comes back, ready for a next command.
                var selection = mission.InteractionServices.Selection;
                var commands = mission.InteractionServices.MissionCommands;
                var teamsOfThePlayer = new List<bool>();
                selection.ActiveTeam.OnActiveTeamChanged += (sender, args) => teamsOfThePlayer.Add(selection.ActiveTeam.IsControlledByPlayer);
                Assert.Equal(new[] { 0 }, campaign.Level.TurnsStarted);
                Assert.Same(merc, selection.ActiveEntity.Entity);
                selection.EndTurn(GameLogicIDs.Activities.EndTeamTurn);
                Assert.True(commands.IsActionPending);
                Assert.Equal(new[] { 0 }, campaign.Level.TurnsStarted);
                campaign.Frame(3);
                Assert.Equal(new[] { 0, 1, -1, 0 }, campaign.Level.TurnsStarted);
                Assert.Equal(new[] { false, false, true }, teamsOfThePlayer);
                Assert.False(commands.IsActionPending);
                selection.EndTurn(GameLogicIDs.Activities.EndTeamTurn);
                Assert.True(commands.IsActionPending);

                mission.Dispose();
                Assert.Throws<InvalidOperationException>(() => Lua.Run("JanShowAlert('Alert')"));
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void AWonBattleShowsItsEndAndThenLoadsTheCampaignsWorldMap()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                campaign.Frame(3);

                // The command after which the battle is found won.
                mission.GameworldInstance.MissionOutcomeTrackingSystem.Track(new VictoryEvaluationResultBuilder().WithMissionEnd(true).WithVictoriousTeams(0).Build());
                mission.InteractionServices.MissionCommands.EndTurn(GameLogicIDs.Activities.EndTeamTurn, campaign.Level.Merc);
                campaign.Frame(3);
                Assert.Equal(MissionOutcome.Victory, mission.MissionOutcome);
                Assert.Empty(campaign.LoadedLevels);

                campaign.Frame(45);
                Assert.Equal(new[] { "WorldMap" }, campaign.LoadedLevels);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// A multiplayer request that comes while the campaign runs no mission waits in the layer
        /// until the battle is ready for its first turn, then plays in the battle's queue ahead of
        /// the turn's own steps and takes the player to the main menu.
        /// </summary>
        [Fact]
        public void AMultiplayerRequestBeforeTheBattleWaitsAndPlaysAheadOfItsFirstTurn()
        {
            PlayerLoop.Reset();
            try
            {
                var level = SmallBattleLevel();
                var campaign = StartCampaign(level);
                var savesBeforeTheMenu = new List<string>();
                campaign.MainMenuManager.Handle = (name, args) => { savesBeforeTheMenu.AddRange(campaign.SavegameManager.Calls); return null; };
                campaign.MultiplayerEvents["MultiplayerRequested"].DynamicInvoke();
                Assert.Empty(campaign.MainMenuManager.Calls);

                campaign.Layer.LoadBattle(level.Name);
                campaign.Frame(3);
                Assert.Equal(new[] { "LoadMainMenuFromCampaign" }, campaign.MainMenuManager.Calls);
                Assert.DoesNotContain("SaveAuto", savesBeforeTheMenu);
                Assert.Contains("SaveAuto", campaign.SavegameManager.Calls);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void LoadedBattleGivesTheMissionCommandsTheSavedExpectedCommands()
        {
            PlayerLoop.Reset();
            try
            {
                var savegame = new LoadGameResult();
                savegame.Add(new ExpectedCommandSequenceControllerSnapshot { CommandSequences = new List<int> { SavedCommandSequenceId } });
                var campaign = BuildMission(SmallBattleLevel(), savegame);

                var commands = (ISnapshotable<ExpectedCommandSequenceControllerSnapshot>)campaign.Mission.InteractionServices.MissionCommands;
                Assert.Equal(new[] { SavedCommandSequenceId }, commands.GetSnapshot().CommandSequences);
                Assert.False(savegame.Contains<ExpectedCommandSequenceControllerSnapshot>());
                campaign.Mission.Dispose();
            }
            finally { PlayerLoop.Reset(); }
        }

        [Theory]
        [InlineData(true, "CreateWorldMapUserInterface")]
        [InlineData(false, "CreateBattleUserInterface")]
        public void MissionScreensOpenTheLevelsScreenOverTheInventoryAndPaperdoll(bool isWorldMap, string screen)
        {
            var paperdoll = new Promise<IPaperdollManager>();
            var loadedScreen = new Promise<IUserInterfaceScene>();
            var uiFactory = Fake<IUserInterfaceElementFactory>.New();
            uiFactory.Handle = (name, args) =>
                name == nameof(IUserInterfaceElementFactory.CreateInventoryManager) ? Fake<IInventoryUiManager>.New().Obj
                : name == nameof(IUserInterfaceElementFactory.CreatePaperdollManager) ? paperdoll
                : name == screen ? loadedScreen
                : null;
            var scene = Fake<RENSAREN.Client.Visualization.IScene>.New();
            var viewModel = isWorldMap ? (object)Fake<RENSAREN.Client.ViewModels.IWorldMapViewModel>.New().Obj : Fake<RENSAREN.Client.ViewModels.IBattleViewModel>.New().Obj;
            scene.Handle = (name, args) => name == "get_MainCamera" ? Fake<IUnityCameraController>.New().Obj : name == "get_MissionViewModel" ? viewModel : null;
            var level = Fake<IRuntimeLevel>.New();
            level.Handle = (name, args) => name == "get_IsWorldMap" ? (object)isWorldMap : null;
            var manager = new RENSAREN.Client.UserInterface.Campaign.MissionUserInterfaceManager(uiFactory.Obj, null);
            bool loaded = false;

            manager.InitMissionUserInterface(scene.Obj, level.Obj, null, new GameworldInstance { MetaSystemsContext = new MetaSystemsContext() }, () => loaded = true, null);
            Assert.NotNull(manager.InventoryUiManager);
            Assert.DoesNotContain(screen, uiFactory.Calls);
            paperdoll.Set(Fake<IPaperdollManager>.New().Obj);
            Assert.Equal(new[] { "CreateInventoryManager", "CreatePaperdollManager", screen }, uiFactory.Calls.Where(c => c != "CampaignLayer"));
            Assert.False(loaded);
            var screenFake = Fake<IUserInterfaceScene>.New();
            loadedScreen.Set(screenFake.Obj);
            Assert.True(loaded);

            manager.Dispose();
            Assert.Contains("Dispose", screenFake.Calls);
        }

        [Fact]
        public void RegistryKeepsEachKindOfAnEntitysVisualEntitiesAndGivesEachKindItsSavedState()
        {
            var entity = new Entity(7);
            (RENSAREN.Client.Visualization.Campaign.VisualEntityRegistry, Fake<RENSAREN.Client.Visualization.IVisualEntity>, Fake<IInventoryVisualEntity>) Registry(object savedState)
            {
                var character = Fake<RENSAREN.Client.Visualization.IVisualEntity>.New();
                character.Handle = (name, args) => name == "get_Entity" ? entity : name == "GetSnapshot" ? savedState : null;
                var item = Fake<IInventoryVisualEntity>.New();
                item.Handle = (name, args) => name == "get_Entity" ? entity : null;
                var registry = new RENSAREN.Client.Visualization.Campaign.VisualEntityRegistry();
                registry.AddVisualEntity(character.Obj);
                registry.AddVisualEntity(item.Obj);
                return (registry, character, item);
            }

            var state = Fake<IGenericVisualEntitySnapshot>.New().Obj;
            var (saved, savedCharacter, savedItem) = Registry(state);
            Assert.Same(savedCharacter.Obj, saved.Get<RENSAREN.Client.Visualization.IVisualEntity>(7));
            Assert.Same(savedItem.Obj, saved.Get<IInventoryVisualEntity>(7));
            Assert.Same(savedCharacter.Obj, saved.Get<IGenericVisualEntity>(7));

            var (loaded, loadedCharacter, loadedItem) = Registry(null);
            loaded.ApplySnapshot(saved.GetSnapshot());
            Assert.Contains("ApplySnapshot", loadedCharacter.Calls);
            Assert.DoesNotContain("ApplySnapshot", loadedItem.Calls);

            saved.RemoveVisualEntity<IInventoryVisualEntity>(7);
            Assert.Contains("Dispose", savedItem.Calls);
            Assert.False(saved.ExistsAs<IInventoryVisualEntity>(7));
            Assert.True(saved.Exists(7));
            saved.RemoveAllVisualEntity(7);
            Assert.False(saved.Exists(7));
            Assert.Contains("Dispose", savedCharacter.Calls);
        }

        [Fact]
        public void TheMercsCarriedWeaponHasItsInventoryViewWhenTheWeaponPanelBindsItAndTheTurnPasses()
        {
            PlayerLoop.Reset();
            try
            {
                // The panel's blank prefabs with the parts its views read.
                foreach (var panel in new[] { "UI/Combat/WeaponPanel", "UI/Combat/GlyphImagePanel" }.Select(Resources.Load<GameObject>))
                {
                    if (panel.GetComponent<Codify.CodeAccess>() == null)
                        panel.AddComponent<Codify.CodeAccess>().gameObject.AddComponent<UnityEngine.UI.Image>();
                }
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                var selection = mission.InteractionServices.Selection;
                var registry = mission.InteractionServices.VisualEntityRegistry;
                // The weapon panel as the battle screen binds it to the selection.
                new RENSAREN.Client.UIController.BattleUI.BattleWeaponUIController(new WeaponPanelView(), selection, mission.GameworldInstance,
                    new InputManager(1, Fake<RENSAREN.UnityCommons.ICoroutineService>.New().Obj), registry);

                var teamsOfThePlayer = new List<bool>();
                selection.ActiveTeam.OnActiveTeamChanged += (sender, args) => teamsOfThePlayer.Add(selection.ActiveTeam.IsControlledByPlayer);
                // The merc becomes active holding the weapon, which was never spawned in the battle.
                campaign.Frame(3);
                Assert.Same(campaign.Level.Merc, selection.ActiveEntity.Entity);
                Assert.NotNull(registry.Get<IVisualInventoryItemEntity>(campaign.Level.Weapon.Id).ItemViewModel);
                selection.EndTurn(GameLogicIDs.Activities.EndTeamTurn);
                campaign.Frame(3);
                Assert.Equal(new[] { 0, 1, -1, 0 }, campaign.Level.TurnsStarted);
                // The binding threw for a weapon without its view, which left the player's team
                // off the selection each time the merc became active.
                Assert.Equal(new[] { true, false, false, true }, teamsOfThePlayer);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ADespawnedMercAndADestroyedItemLoseTheirVisuals()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                var registry = campaign.Mission.InteractionServices.VisualEntityRegistry;
                campaign.Frame(3);
                Assert.True(registry.Exists(campaign.Level.Merc.Id) && registry.Exists(campaign.Level.Weapon.Id));

                using (new VisualizationUnitPublisher(campaign.Mission.GameworldInstance))
                {
                    campaign.MetaSystemsContext.EntitySystem.RemoveComponents<PositionComponent>(campaign.Level.Merc);
                    campaign.Mission.GameworldInstance.EntityService.DestroyEntity(campaign.Level.Weapon);
                }
                campaign.Frame();
                Assert.False(registry.Exists(campaign.Level.Merc.Id));
                Assert.False(registry.Exists(campaign.Level.Weapon.Id));
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The carry skill's activities, as a carrier beside the merc runs them: the carried merc
        /// keeps its hidden figure but leaves the battle's lists, and dropped it is back on them,
        /// standing on its cell, so hovering it shows its stats again.
        /// </summary>
        [Fact]
        public void ACarriedBodyKeepsItsFigureOffTheBattlesListsAndDroppedComesBackOnThem()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                var registry = campaign.Mission.InteractionServices.VisualEntityRegistry;
                campaign.Frame(3);
                var merc = campaign.Level.Merc;
                var body = registry.Get<RENSAREN.Client.Visualization.IVisualEntity>(merc.Id);
                var entitySystem = campaign.MetaSystemsContext.EntitySystem;
                var carrier = entitySystem.CreateEntity();
                entitySystem.Register(carrier);
                entitySystem.AddComponent(carrier, new PositionComponent(new IntVector2D(2, 1), new IntVector2D(0, 1)));
                entitySystem.AddComponent(carrier, new TileOccupationComponent());

                RunActivity(campaign, PickUpBodyActivity, carrier, merc);
                Assert.Same(body, registry.Get<RENSAREN.Client.Visualization.IVisualEntity>(merc.Id));
                Assert.DoesNotContain(body, campaign.BattleViewModel.AllVisualEntities);

                // Crouched when it was picked up, the body is dropped on a bare cell: its figure is
                // placed there and stands, and the battle's queue logs no error.
                var animator = ((CharacterController)body.CharacterController).GetComponent<Animator>();
                animator.SetFloat("Crouched", 1);
                var log = Fake<RENSAREN.Core.Compatibility.Logging.ILogger>.New();
                var thread = Environment.CurrentManagedThreadId;
                var errors = 0;
                log.Handle = (name, args) => { if (name == "Error" && Environment.CurrentManagedThreadId == thread) errors++; return null; };
                var defaultLog = RENSAREN.Core.Compatibility.Logging.Logger.Default;
                RENSAREN.Core.Compatibility.Logging.Logger.Default = log.Obj;
                try { RunActivity(campaign, DropBodyActivity, carrier); }
                finally { RENSAREN.Core.Compatibility.Logging.Logger.Default = defaultLog; }
                Assert.Equal(0, errors);
                Assert.Equal(0, animator.GetFloat("Crouched"));
                Assert.Contains(body, campaign.BattleViewModel.AllVisualEntities);
                body.EntityViewModel.SetIsHovered(true);
                Assert.Contains(body, campaign.BattleViewModel.HoveredVisualEntities);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// A skill that costs up to one standard action takes one of the merc's two.
        /// </summary>
        [Fact]
        public void ASkillCostingUpToOneStandardActionTakesOneOfTheMercsTwo()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                campaign.Frame(3);
                var merc = campaign.Level.Merc;
                // Two standard actions, and the rage pool that an action cost's result spends from too.
                var statusValues = merc.GetComponent<StatusValueContainer>();
                statusValues.SetUnmodifiedValue(AgentStatusValues.StandardActions, 2);
                statusValues.Add(new StatusValue(AgentStatusValues.Rage, 0));
                RunActivity(campaign, UpToOneActionActivity, merc);
                Assert.Equal(1f, statusValues[AgentStatusValues.StandardActions].Value);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The merc's weapon, carried since the campaign, dropped on the map and seen there.
        /// </summary>
        [Fact]
        public void ACarriedItemDroppedOnTheMapIsVisibleWhereItLies()
        {
            PlayerLoop.Reset();
            try
            {
                RiflePrefab();
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                campaign.Frame(3);
                var weapon = campaign.Level.Weapon;
                campaign.MetaSystemsContext.EntitySystem.AddComponent(weapon, new TemplateReferenceComponent { Name = "Rifle" });

                using (new VisualizationUnitPublisher(mission.GameworldInstance))
                    new SpawnItemFromInventoryCalculationResult(weapon, new IntVector2D(0, 0), Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext.Instance, true)
                        .ApplyLogicStateChanges(campaign.MetaSystemsContext.EntitySystem, mission.GameworldInstance);
                campaign.Frame();
                mission.InteractionServices.VisualDetetectionSystem.Update(new[] { new PerceptionChanges(campaign.Level.Merc, new Entity[0], new Entity[0], new Entity[0], 0) });
                Assert.False(mission.GameworldInstance.VisualizationItemFactory.IsVisualEntityInvisible(weapon));
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The merc's weapon dropped on a cell off the map stays in the merc's inventory.
        /// </summary>
        [Fact]
        public void ACarriedItemDroppedOffTheMapStaysInTheInventory()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                campaign.Frame(3);
                var weapon = campaign.Level.Weapon;

                using (new VisualizationUnitPublisher(mission.GameworldInstance))
                    new SpawnItemFromInventoryCalculationResult(weapon, new IntVector2D(5, 5), Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext.Instance, true)
                        .ApplyLogicStateChanges(campaign.MetaSystemsContext.EntitySystem, mission.GameworldInstance);
                Assert.True(mission.GameworldInstance.MetaSystemsContext.InventorySystem.OwnsItem(campaign.Level.Merc, weapon));
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The rifle template's blank prefab as an item's world object: an interactive object's
        /// controller, with a collider the pointer picks.
        /// </summary>
        private static void RiflePrefab()
        {
            var rifleObject = Resources.Load<GameObject>("Prefabs/Templates/Rifle");
            if (rifleObject.GetComponent<RENSAREN.UnityCommons.CharacterControls.InteractiveObjectController>() != null)
                return;
            rifleObject.AddComponent<RENSAREN.UnityCommons.CharacterControls.InteractiveObjectController>();
            rifleObject.AddComponent<BoxCollider>();
            rifleObject.layer = LayerMask.NameToLayer("Pickable");
        }

        /// <summary>
        /// A rifle that the gameworld spawns on the map's cell, with the components given (a level
        /// object's unique id).
        /// </summary>
        private static Entity SpawnRifle(Campaign campaign, IntVector2D cell, params IComponent[] components)
        {
            var entitySystem = campaign.MetaSystemsContext.EntitySystem;
            var rifle = entitySystem.CreateEntity();
            entitySystem.Register(rifle);
            entitySystem.AddComponents(rifle, new IComponent[] { new ItemInfoComponent(), new StatusValueContainer(), new TemplateReferenceComponent { Name = "Rifle" } }.Concat(components).ToList());
            using (new VisualizationUnitPublisher(campaign.Mission.GameworldInstance))
                campaign.Mission.GameworldInstance.EntityService.SpawnWorldObject(rifle, cell, new Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext());
            campaign.Frame();
            return rifle;
        }

        /// <summary>
        /// An interactive object of the level's scene, found by its unique id.
        /// </summary>
        private static GameObject LevelObject(string id)
        {
            var levelObject = new GameObject(id);
            levelObject.AddComponent<RENSAREN.UnityCommons.CharacterControls.InteractiveObjectController>();
            levelObject.AddComponent<RENSAREN.UnityCommons.UniqueGameObjectIdentifier>().Id = id;
            return levelObject;
        }

        /// <summary>
        /// The level's crate at (0, 0), with its scene object.
        /// </summary>
        private static InteractiveObjectDefinition LevelCrate()
        {
            LevelObject("Crate");
            return new InteractiveObjectDefinition
            {
                TemplateId = CrateTemplateId, UnqiueId = "Crate", Position = new IntVector2D(0, 0),
                InteractiveObjectStateComponent = new InteractiveObjectStateComponent { States = { new StateDefinition { Id = 1 } }, InitialStateId = 1 },
            };
        }

        /// <summary>
        /// The activity as the source runs it on the targets, its items played in the next frame.
        /// </summary>
        private static void RunActivity(Campaign campaign, int activity, Entity source, params Entity[] targets)
        {
            using (new VisualizationUnitPublisher(campaign.Mission.GameworldInstance))
                campaign.Mission.GameworldInstance.ActivitySystem.RunTriggerActivity(activity, Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext.Instance, source, targets);
            campaign.Frame();
        }

        /// <summary>
        /// A level's item shows as the level's own object; the pick-up destroys that object and
        /// the gameworld takes the item's unique id, so the item dropped from the merc's inventory
        /// gets the template's object, which stands on the cell it is dropped on.
        /// </summary>
        [Fact]
        public void ALevelItemHasTheLevelsObjectBesideItsInventoryViewLosesItWhenPickedUpAndDroppedAgainStandsOnItsCell()
        {
            PlayerLoop.Reset();
            try
            {
                RiflePrefab();
                var levelRifle = LevelObject("LevelRifle");
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                var registry = mission.InteractionServices.VisualEntityRegistry;
                campaign.Frame(3);
                var rifle = SpawnRifle(campaign, new IntVector2D(0, 0), new UniqueIdComponent { Id = "LevelRifle" });
                Assert.Same(levelRifle, registry.Get<RENSAREN.Client.Visualization.IVisualEntity>(rifle.Id).CharacterController.GameObject);
                Assert.True(registry.ExistsAs<IVisualInventoryItemEntity>(rifle.Id));

                using (new VisualizationUnitPublisher(mission.GameworldInstance))
                    new PickUpItemCalculationResult(campaign.Level.Merc, rifle).ApplySingleStateChange(campaign.MetaSystemsContext.EntitySystem, mission.GameworldInstance);
                campaign.Frame();
                Assert.False(registry.ExistsAs<RENSAREN.Client.Visualization.IVisualEntity>(rifle.Id));
                Assert.True(registry.ExistsAs<IVisualInventoryItemEntity>(rifle.Id));
                PlayerLoop.Step();
                Assert.True(levelRifle == null);

                var cell = new IntVector2D(2, 1);
                using (new VisualizationUnitPublisher(mission.GameworldInstance))
                    new SpawnItemFromInventoryCalculationResult(rifle, cell, new Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext(), true)
                        .ApplyLogicStateChanges(campaign.MetaSystemsContext.EntitySystem, mission.GameworldInstance);
                campaign.Frame();
                var grid = mission.GameworldInstance.RuntimeGrid;
                var cellCentre = grid.MapToWorldCoordinates(cell);
                Assert.Equal(new Vector3(cellCentre.X, grid[cell].Height, cellCentre.Y),
                    registry.Get<RENSAREN.Client.Visualization.IVisualEntity>(rifle.Id).CharacterController.GameObject.transform.position);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The pointer, as the camera hands it the mouse, resting on an item on the map marks the
        /// item hovered.
        /// </summary>
        [Fact]
        public void ThePointerOnAnItemOnTheMapMarksItHovered()
        {
            PlayerLoop.Reset();
            try
            {
                RiflePrefab();
                // The level scene's main camera, which the game camera looks through.
                new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<UnityEngine.Camera>();
                var campaign = BuildMission(SmallBattleLevel());
                campaign.Frame(3);
                var rifle = SpawnRifle(campaign, new IntVector2D(2, 1));
                var worldObject = campaign.Mission.InteractionServices.VisualEntityRegistry.Get<RENSAREN.Client.Visualization.IVisualEntity>(rifle.Id);

                var pointer = (IPointerObserver)campaign.Mission.InteractionServices.PointerTracker;
                var screenPosition = UnityEngine.Camera.main.WorldToScreenPoint(worldObject.WorldPosition);
                for (int frame = 0; frame < 5; frame++)
                {
                    PlayerLoop.Step();
                    pointer.Update(new Vector2D(screenPosition.x, screenPosition.y));
                }
                Assert.True(worldObject.EntityViewModel.IsHovered.Value);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The loot skill, as the merc runs it on a crate that the level places and on a fallen
        /// enemy's body (whose loot the gameworld gathers in a container), opens the loot window
        /// beside the merc's inventory, showing the looted inventory's slot; the player's turn
        /// waits while it is open and goes on to the other teams after its close.
        /// </summary>
        [Fact]
        public void ACrateOnTheMapAndABodyLootedShowTheirInventoryAndTheTurnGoesOnAfterTheWindowsClose()
        {
            PlayerLoop.Reset();
            try
            {
                var campaign = BuildMission(SmallBattleLevel(LevelCrate()));
                var entitySystem = campaign.MetaSystemsContext.EntitySystem;
                var participants = new List<Entity>();
                var closeWindow = LootScreen(campaign, participants);
                campaign.Frame(3);

                var body = entitySystem.CreateEntity();
                entitySystem.Register(body);
                entitySystem.AddComponents(body, new List<IComponent> { new PositionComponent(new IntVector2D(2, 2), new IntVector2D(0, 1)),
                    new HealthStateComponent(), new ConsciousnessStateComponent() });
                RunActivity(campaign, LootActivity, campaign.Level.Merc, body);
                Assert.Contains(participants, participant => participant.HasComponent<MultiLootIdentifierComponent>());
                closeWindow();

                var crate = entitySystem.GetEntitiesAndComponent<UniqueIdComponent>().Single(p => p.Value.Id == "Crate").Key;
                RunActivity(campaign, LootActivity, campaign.Level.Merc, crate);
                Assert.Contains(crate, participants);
                campaign.Mission.InteractionServices.Selection.EndTurn(GameLogicIDs.Activities.EndTeamTurn);
                campaign.Frame(3);
                Assert.Equal(new[] { 0 }, campaign.Level.TurnsStarted);
                closeWindow();
                campaign.Frame(3);
                Assert.Equal(new[] { 0, 1, -1, 0 }, campaign.Level.TurnsStarted);
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// An area skill aimed at the level's crate, which occupies its cell but has no gameplay
        /// properties, runs and takes no target.
        /// </summary>
        [Fact]
        public void AnAreaSkillAimedAtTheLevelsCrateRunsWithoutTargets()
        {
            PlayerLoop.Reset();
            try
            {
                var crate = LevelCrate();
                crate.AdditionalComponents.Add(new TileOccupationComponent { new OccupationTile { BlocksPosition = true } });
                var campaign = BuildMission(SmallBattleLevel(crate));
                campaign.Frame(3);
                var gameworldInstance = campaign.Mission.GameworldInstance;
                Assert.NotEmpty(gameworldInstance.RuntimeGrid.GetEntitiesFromPosition(new IntVector2D(0, 0)));

                ActivityEvaluationResult result;
                using (new VisualizationUnitPublisher(gameworldInstance))
                    result = gameworldInstance.ActivitySystem.TryRunActivity(AreaActivity,
                        Dalvevio.RENSAREN.ServerClientCommons.Trigger.NullTriggerActivityContext.Instance, campaign.Level.Merc, new IntVector2D(0, 0));
                Assert.True(result.SkillWasSuccessful);
                Assert.Empty(result.TargetWorkspaces.GetTargets());
            }
            finally { PlayerLoop.Reset(); }
        }

        /// <summary>
        /// The loot window's screen as the battle screen holds it: the inventory manager's layers,
        /// a blank one each, the panels' blank art with the code accesses their views read, and
        /// the paperdoll scene's root. The entities whose inventories the window shows are noted;
        /// the close that the manager is handed is the one returned, as the player closes it.
        /// </summary>
        private static Action LootScreen(Campaign campaign, List<Entity> participants)
        {
            var layers = Fake<RENSAREN.Client.UserInterface.PrivivioUI.IUnityUIManager>.New();
            layers.Handle = (name, args) => name == "GetLayer" ? Fake<RENSAREN.Client.UserInterface.PrivivioUI.IPrivivioUILayer>.New().Obj : null;
            Action close = null;
            var inventory = (Fake<IInventoryUiManager>)(object)((RENSAREN.Client.Visualization.Campaign.VisualizationManager)campaign.Mission.VisualizationManager).InventoryUiManager;
            inventory.Handle = (name, args) =>
            {
                if (name == nameof(IInventoryUiManager.AddParticipant))
                    participants.Add((Entity)args[0]);
                return name == "get_" + nameof(IInventoryUiManager.UiManager) ? layers.Obj
                    : name == nameof(IInventoryUiManager.SetInventoryCloseAction) ? close = (Action)args[0] : null;
            };
            Codified("UI/Meta/Inventory/InventoryLayout");
            Codified("UI/Meta/Inventory/InventoryRow");
            Codified("UI/Items/InventoryItemPanel");
            Codified("UI/Meta/Inventory/GenericInventoryPanel");
            Codified("UI/Meta/Inventory/CharacterInfoPanel", "RageBarMax");
            Codified("UI/Meta/Inventory/CharacterPanel", "Anchor_InventorySlots", "PaperdollGroup", "PaperdollGroup/Paperdoll", "Anchor_CharDetails");
            var root = new GameObject("Root");
            new GameObject("PaperdollRoot").AddComponent<RENSAREN.UnityCommons.Paperdolls.PaperdollRootComponent>().transform.SetParent(root.transform);
            new GameObject("_CameraAnchor").transform.SetParent(root.transform);
            new GameObject("Camera").AddComponent<Camera>().transform.SetParent(root.transform);
            return () => close();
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
    }
}
