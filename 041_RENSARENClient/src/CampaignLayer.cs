using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Events;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Dialogue;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.WorldMapHints;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Client.Achievements;
using RENSAREN.Client.Dialogue;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Mission.ResourceLoading;
using MissionController = RENSAREN.Client.Mission.ResourceLoading.MissionController;
using MissionInstanceFactory = RENSAREN.Client.Mission.ResourceLoading.MissionInstanceFactory;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Stats;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility;
using RENSAREN.UnityCommons.ScriptableObjects;
using UnityEngine;

namespace RENSAREN.Client
{
	public class CampaignLayer : AnEventPublisher, ICampaignLayer, IGameStateController, IEventListener<StartLevelEvent>, IEventListener<ClientMissionReadyEvent>, IEventListener<WorldMapBattleEvent>, IEventListener<BattleReadyForTurnEvent>
	{
		private const string LogTag = "CampaignLayer";

		private readonly Action mOnLayerInstantiated;
		private readonly IOverGuiCheck mOverGuiCheck;
		private readonly IProfileLayer mProfileLayer;
		private readonly ISystemLayer mSystemLayer;
		private readonly IPlatform mPlatform;
		private readonly ISavegameStorage mSavegameStorage;

		private IStatsSystem mStatsSystem;

		private bool mDisconnectRequested;

		public IProfileLayer ProfileLayer
		{
			get
			{
				return this.mProfileLayer;
			}
		}


		#region fields, getters and setters

		/// <summary>
		/// Random number generator
		/// </summary>
		private readonly XORShiftRandomNumberGenerator mRandomNumberGenerator;

		/// <summary>
		/// Gets the random number generator.
		/// </summary>
		/// <value>The random number generator.</value>
		public IRandomNumberGenerator RandomNumberGenerator
		{
			get
			{
				return this.mRandomNumberGenerator;
			}
		}

		/// <summary>
		/// Campaign entity wich is one of the components of the CampaignRoot.
		/// </summary>
		private Entity mCampaignEntity;

		/// <summary>
		/// EntityFactory
		/// </summary>
		private IEntityFactory mEntityFactory;

		/// <summary>
		/// EntitySystem
		/// </summary>
		private EntitySystem mEntitySystem;

		/// <summary>
		/// EventSystem
		/// </summary>
		private IEventSystem mEventSystem;

		/// <summary>
		/// FactionSystem
		/// </summary>
		private FactionSystem mFactionSystem;

		/// <summary>
		/// Achievement System to track Achievements
		/// </summary>
		private IAchievementSystem mAchievementSystem;

		/// <summary>
		/// Last Battle used for adding unlocked story battles
		/// </summary>
		private WorldMapBattle mLastBattle;

		/// <summary>
		/// MissionStarter, wass triggers a MissionStart
		/// </summary>
		private MissionStarter mMissionStarter;

		/// <summary>
		/// NodeGraphSystem
		/// </summary>
		private INodeGraphSystem mNodeGraphSystem;

		/// <summary>
		/// Gets a value indicating whether this instance is instantiated.
		/// </summary>
		/// <value><c>true</c> if this instance is instantiated; otherwise, <c>false</c>.</value>
		public bool IsInstantiated { get; private set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="CampaignLayer"/> has recieved an end window invocation.
		/// </summary>
		/// <value><c>true</c> if end window was open; otherwise, <c>false</c>.</value>
		public bool EndWindowWasOpen { get; set; }
		#endregion
		
		/// <summary>
		/// Emits the close victory window.
		/// </summary>
		public event Action CloseVictoryWindow;

		public void OpenLoadedMap(string mapToLoad, ISavegameSnapshotStorage snapshotStorage)
		{
			this.Publish(new StartLevelEvent(mapToLoad, true, snapshotStorage));
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CampaignLayer(ISystemLayer systemLayer, IProfileLayer profileLayer, Action onLayerInstantiated, IOverGuiCheck overGuiCheck, IPlatform platform, ISavegameStorage savegameStorage)
		{
			this.mSystemLayer = systemLayer;
			this.mProfileLayer = profileLayer;
			this.mOnLayerInstantiated = onLayerInstantiated;
			this.mPlatform = platform;
			this.mOverGuiCheck = overGuiCheck;
			this.mSavegameStorage = savegameStorage;

			this.mRandomNumberGenerator = new XORShiftRandomNumberGenerator();
		}

		/// <summary>
		/// Gets the system layer.
		/// </summary>
		/// <value>The system layer.</value>
		public ISystemLayer SystemLayer
		{
			get
			{
				return this.mSystemLayer;
			}
		}
		
		/// <summary>
		/// Gets the multiplayer manager.
		/// </summary>
		/// <value>The multiplayer manager.</value>
		public IMultiplayerManager MultiplayerManager
		{
			get
			{
				return this.mProfileLayer.MultiplayerManager;
			}
		}

		/// <summary>
		/// Gets the mission controller.
		/// </summary>
		/// <value>The mission controller.</value>
		public IMissionController MissionController
		{
			get;
			private set;
		}

		/// <summary>
		/// Contains the currently initialized metagameplay systems
		/// </summary>
		public MetaSystemsContext MetaSystemsContext
		{
			get;
			private set;
		}

		#region public methods

		/// <summary>
		/// Instantiates the campaign layer. Does NOT load a campaign
		/// </summary>
		/// <returns>Promise</returns>
		public IPromise<Nothing> Instantiate()
		{
			const string methodName = "Instantiate";
			Logger.Default.Info(string.Format("{0}.{1}(): Start", LogTag, methodName));

			IStaticData staticData = this.mSystemLayer.StaticData;

			//Initialize MetaSystemsContext
			this.MetaSystemsContext = new MetaSystemsContext();

			this.mEventSystem = new EventSystem();

			this.mEntitySystem = new EntitySystem();
			EventRegistration.ScanForCustomEvents();
			EventRegistration.RegisterEvents(this.mEntitySystem);

			//StatusValues
			var statusValueSystem = new StatusValueSystem(this.mEntitySystem);

			var entityQueue = new AgentEntityQueue();

			//EntityFactory
			this.mEntityFactory = new EntityFactory(staticData, this.mEntitySystem, entityQueue);

			//StateSystem
			var stateSystem = new StateSystem(this.mEntitySystem, statusValueSystem);

			//InventorySystem
			var inventorySystem = new InventorySystem(this.MetaSystemsContext,
			                                          this.mEntityFactory,
			                                          staticData,
			                                          this.RandomNumberGenerator);
			var equipmentSystem = new EquipmentSystem(this.mEntitySystem, inventorySystem);

			//Faction System
			this.mFactionSystem = new FactionSystem(this.mEntitySystem);

			//DayNight Cycle System
			var dayNightCycleSystem = new DayNightCycleSystem();

			//DialogueSystem
			var dialogueSystem = new DialogueSystem(
				new UnityDialogueManager(this.mProfileLayer.MultiplayerManager, this.mSystemLayer), 
				this.RandomNumberGenerator);
			dialogueSystem.Init();

			//SystemUI
			IUserInterfaceElementFactory uiFactory = this.mSystemLayer.UIFactory;
			ISystemUIViewModel systemUI = this.mSystemLayer.SystemUIViewModel;

			var rebelSupportSystem = new RebelSupportSystem(this.mEntityFactory, this.mEntitySystem);

			this.MetaSystemsContext.StateSystem = stateSystem;
			this.MetaSystemsContext.EntitySystem = this.mEntitySystem;
			this.MetaSystemsContext.GameStateController = this;
			this.MetaSystemsContext.InventorySystem = inventorySystem;
			this.MetaSystemsContext.EquipmentSystem = equipmentSystem;
			this.MetaSystemsContext.EventSystem = mEventSystem;
			this.MetaSystemsContext.StatusValueSystem = statusValueSystem;
			this.MetaSystemsContext.DialogueSystem = dialogueSystem;
			this.MetaSystemsContext.FactionSystem = this.mFactionSystem;
			this.MetaSystemsContext.DebugContext = new DebugContext();
			
			//Local systems
			this.MetaSystemsContext.Add(dayNightCycleSystem);
			this.MetaSystemsContext.Add(rebelSupportSystem);
			this.MetaSystemsContext.Add(dialogueSystem);

			//Init MetaSystemsContext, Systems are build at this time.
			this.MetaSystemsContext.Intialize();

			this.mEventSystem.Register(this.mSystemLayer.SettingsSystem);

			var visualizationBuilderContext = new VisualizationBuilderContext(
				this.mSystemLayer.SystemUIViewModel,
				this.mProfileLayer.ViewModel,
				this.mSystemLayer.InputManager,
				this.mSystemLayer.InputController, 
				this.mSystemLayer.AudioEngine,
				this.mOverGuiCheck,
				this.mProfileLayer.MainMenuManager
			);

			var missionInstanceFactory = new MissionInstanceFactory(
				uiFactory,
				this.mSystemLayer.BaseConfiguration,
				this.mSystemLayer.UpdateDispatcher, 
				this.mEntityFactory,
				this.MetaSystemsContext,
				this.mProfileLayer.MultiplayerManager, 
				this.mProfileLayer.SavegameManager,
				visualizationBuilderContext,
				this.RandomNumberGenerator,
				this.mSystemLayer.StaticData
			);

			var levelLoader = this.mSystemLayer.RuntimePlatform.CreateLevelLoader();
			this.MissionController = new MissionController(
				metaSystemsContext: this.MetaSystemsContext,
				missionInstanceFactory: missionInstanceFactory,
				systemViewModel: systemUI,
				levelLoader: levelLoader,
				platform: this.mPlatform,
				coroutineRunner: this.mSystemLayer.RuntimePlatform,
				inputManager: this.mSystemLayer.InputManager,
				mainMenuManager: this.mProfileLayer.MainMenuManager
			);
			this.mEventSystem.Register(this.MissionController);
			// This layer registers itself so it receives StartLevelEvent, ClientMissionReadyEvent,
			// WorldMapBattleEvent and BattleReadyForTurnEvent.
			this.mEventSystem.Register(this);

			this.mMissionStarter = new MissionStarter(this.MissionController);

			this.mAchievementSystem = new AchievementSystem(this.mSavegameStorage, this.mEventSystem, this.mProfileLayer.AchievementStorage, this.MissionController, this.MultiplayerManager, mSystemLayer.StaticData.GameData, this.mPlatform);
			this.mAchievementSystem.Load();

			mStatsSystem = new StatsSystem(mPlatform, this.mEventSystem, mSystemLayer.StaticData.GameData);

			// The layer is marked instantiated before the callback runs, so the main menu code the
			// callback triggers sees IsInstantiated as true.
			this.IsInstantiated = true;

			// Now instantiated, tell the main menu to continue.
			this.mOnLayerInstantiated();

			mDisconnectRequested = false;

			// These handlers are attached on every Instantiate and detached in Dispose; calling
			// Instantiate twice without Dispose would attach them twice.
			MultiplayerManager.PlayerDisconnected += OnPlayerDisconnected;
			MultiplayerManager.MultiplayerRequested += OnMultiplayerRequested;
			MultiplayerManager.MultiplayerServiceDisconnected += OnServiceDisconnected;
			MultiplayerManager.PlayerUnresponsive += OnPlayerUnresponsive;
			MultiplayerManager.KickedOut += OnKickedOut;
			mPlatform.OnlineStateChanged += OnOnlineStateChanged;

			// Everything runs synchronously, so the returned promise is already resolved.
			return new Promise<Nothing>().Set(new Nothing());
		}

		/// <summary>
		/// Start a new campaign
		/// </summary>
		public void StartNewCampaign(int difficulty, int[] mercenaryIds, int[] mercenaryAssignment)
		{
			const string methodName = "StartNewCampaign";
			Logger.Default.Info(string.Format("{0}.{1}(): ", LogTag, methodName) 
			                    + string.Format("mercIds: {0}, ",string.Join(",",mercenaryIds.Select(p=>p.ToString()).ToArray())) 
			                    + string.Format("assignment: {0}",string.Join(", ", mercenaryAssignment.Select(p=>p.ToString()).ToArray())));

			// The stage pushed here is the one Dispose pops, so each StartNewCampaign must be
			// matched by exactly one Dispose.
			this.mEntitySystem.PushStage("Campaign");

			// The order matters: the node graph has to exist before mercenaries and spawned agents
			// are placed on it, and factions have to be created before InitFactionSystem builds
			// the memberships.
			this.CreateCampaignEntity(difficulty);

			//Creates a new nodegraph
			this.CreateNewNodeGraph();

			//Initialises the nodegraph
			this.InitNodeGraph();

			//Create player agents
			this.CreateMercenaries(mercenaryIds);

			//Let player control some mercenaries
			this.AssignMercenariesToUser(mercenaryIds, mercenaryAssignment);

			//Create agents for the worldmap
			this.CreateSpawnedWorldMapAgents();

			//Create factions
			this.CreateFactions();

			//Create the factions and memberships
			this.InitFactionSystem();

			//Finally create structural stuff
			this.InitCampaignEntity();

			this.InitWorldMapHintSystem();

			// Achievements are saved once the new campaign is fully built, in the same way the
			// load paths do.
			this.mAchievementSystem.Save();
		}

		/// <summary>
		/// This expects the savegame's entities to already exist in mEntitySystem; the node graph,
		/// factions and hints are rebuilt around them rather than created from templates.
		/// </summary>
		private void ProcessLoadingScope(SavegameLoadingScope loadingScope)
		{
			//Get the campaign entity of this savegame
			this.mCampaignEntity = EntitySystemExtensions.GetCampaignEntity(this.mEntitySystem);
			this.MetaSystemsContext.CampaignEntity = mCampaignEntity;
			// A savegame without a campaign entity is only logged, and InitCampaignEntity later
			// dereferences mCampaignEntity.
			if (this.mCampaignEntity != null)
			{
				var campaignDataComponent = this.mCampaignEntity.GetComponent<CampaignDataComponent>();
				// The session start is reset on every load, while earlier play time is carried
				// over separately in SavedPlayTime.
				campaignDataComponent.SessionStart = DateTime.UtcNow;
				campaignDataComponent.Guid = loadingScope.Brief.CampaignGuid;
				campaignDataComponent.SavedPlayTime = loadingScope.Brief.PlayTime;
				campaignDataComponent.CampaignIndex = loadingScope.Brief.CampaignId;
			}
			else
			{
				Logger.Default.Error("Couldn't load campaign entity!");
			}

			//Setup the NodeGraph and links
			this.InitNodeGraph();

			this.InitFactionSystem();

			this.InitCampaignEntity();

			//Setup hint system
			this.InitWorldMapHintSystem();

			// Snapshots are applied last, because ApplySnapshot looks up nodes through the node
			// graph system built just above.
			loadingScope.Result.ApplySnapshots<IGameStateController, GameStateControllerSnapshot>(this.MetaSystemsContext.GameStateController);
		}

		/// <summary>
		/// Loads a Game from a stream.
		/// </summary>
		/// <param name="savegame">Savegamename.</param>
		/// <param name="inputStream">Input stream.</param>
		/// <param name="mercenaryIds">Variable containing the characters the player selected to use.</param>
		public IPromise<LoadGameResult> LoadCampaign(string savegame, Stream inputStream, int[] mercenaryIds, int[] playerIds)
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", LogTag, "LoadCampaign"));

			var result = new Promise<LoadGameResult>();
			// The loading scope is disposed when this block ends, so everything that reads it,
			// including the result passed to the promise, has to happen inside it.
			using (var loadingScope = this.mProfileLayer.SavegameManager.CreateLoadingScope(savegame, inputStream, new LoadGameContext(this.MetaSystemsContext)))
			{
				this.ProcessLoadingScope(loadingScope);

				// Mercenaries are assigned after the scope is processed, so this assignment
				// overrides any control owners restored from the save.
				this.AssignMercenariesToUser(mercenaryIds, playerIds);

				this.mAchievementSystem.Save();

				result.Set(loadingScope.Result);
			}

			return result;
		}

		/// <summary>
		/// Loads a Game from the savegame storage.
		/// </summary>
		/// <param name="savegame">Savegamename.</param>
		public IPromise<LoadGameResult> LoadCampaign(string savegame)
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", LogTag, "LoadCampaign"));

			return this.mProfileLayer.SavegameManager.Load(savegame, new LoadGameContext(this.MetaSystemsContext))
						.ContinueWith(loadingScope =>
						{
							using (loadingScope)
							{
								this.ProcessLoadingScope(loadingScope);

								// When loading from storage, every non-AI mercenary goes to player
								// 1, which makes the load single-player in effect.
								this.AssignMercenariesToFirstUser();

								this.mAchievementSystem.Save();

								return loadingScope.Result;
							}
						});
		}


		/// <summary>
		/// Dispose this instance.
		/// </summary>
		public void Dispose()
		{
			Logger.Default.Info(string.Format("{0}.{1}()", LogTag, "Dispose"));

			this.IsInstantiated = false;

			// The queue is cleared first so that no queued dialog or main menu action runs against
			// a disposed campaign.
			this.mVisualizationCache.Clear();

			if (MultiplayerManager != null)
			{
				MultiplayerManager.PlayerDisconnected -= OnPlayerDisconnected;
				MultiplayerManager.MultiplayerRequested -= OnMultiplayerRequested;
				MultiplayerManager.MultiplayerServiceDisconnected -= OnServiceDisconnected;
				MultiplayerManager.PlayerUnresponsive -= OnPlayerUnresponsive;
				MultiplayerManager.KickedOut -= OnKickedOut;
				mPlatform.OnlineStateChanged -= OnOnlineStateChanged;
			}

			if (this.MissionController != null)
			{
				// A running mission is left as aborted, so tearing down never records a win or a
				// loss.
				this.MissionController.Mission?.LeaveMission(MissionOutcome.Abort);
			}

			if (this.mEntitySystem != null)
			{
				this.mEntitySystem.PopStage();
			}

			if (this.MetaSystemsContext != null)
			{
				this.MetaSystemsContext.Dispose();
			}

			if (this.mEventSystem != null)
			{
				//Unregister Systems
				this.mEventSystem.Unregister(this.mNodeGraphSystem);
				this.mEventSystem.Unregister(this.MissionController);
				this.mEventSystem.Unregister(this);
			}

			if (this.mAchievementSystem != null)
			{
				// Achievements are saved before the system is disposed, so progress made since the
				// last save is kept.
				this.mAchievementSystem.Save();
				this.mAchievementSystem?.Dispose();
				this.mAchievementSystem = null;
			}

			this.mStatsSystem?.Dispose();
			this.mStatsSystem = null;
		}

		/// <summary>
		/// Called when the Mission has been setup up and its components initialized.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void On(ClientMissionReadyEvent eventData)
		{
			// Only world map missions get post-battle processing, and the last battle is cleared
			// only there, so it survives while a battle level itself is loading.
			var worldMapSimulation = eventData.MissionInstance.GameworldInstance.Simulation as WorldMapSimulation;
			if (worldMapSimulation != null)
			{
				worldMapSimulation.ProcessPostBattle(this.mLastBattle);
				// Post-battle results are applied before looking for the next battle, so the
				// outcome of the finished battle is part of that check.
				worldMapSimulation.CheckForBattle(false);
				this.mLastBattle = null;
			}

			this.ProcessVisualizationCache();
		}

		/// <summary>
		/// Called when a level should be started.
		/// </summary>
		/// <param name="eventData">Event data.</param>
		public void On(StartLevelEvent eventData)
		{
			// A start request with a null or empty level name is ignored.
			if (!string.IsNullOrEmpty(eventData.LevelName))
			{
				this.mMissionStarter.StartMission(eventData);
			}
		}

		public void On(WorldMapBattleEvent eventData)
		{
			this.mLastBattle = eventData.Battle;
		}

	    public void On(BattleReadyForTurnEvent eventData)
	    {
            ProcessVisualizationCache();
	    }

        public void StoryBattleFinished(Entity playerEntity)
        {
            using (new VisualizationUnitPublisher(this.MissionController.Mission.GameworldInstance))
            {
                Publish(new WorldMapPostBattleEvent() { WorldMapBattle = this.mLastBattle, PlayerEntity = playerEntity });
            }
        }

        #endregion

        #region Debug Methods

        public void CheckForStoryBattle(string nodeId)
		{
			Logger.Debug.Info($"{LogTag}.{nameof(CheckForStoryBattle)}({nodeId})");

			IGraphNode node = this.mNodeGraphSystem.GetGraphNodeFromId(nodeId);

			WorldMapBattle battle;
			// The battle is stored before the level loads and WorldMapBattleEvent is published, so
			// the outcome can later be written back to it.
			if (node.GetWorldMapBattle(null, null, MissionOutcome.Victory, out battle))
			{
				this.mLastBattle = battle;

				this.LoadBattle(battle.BattleComponent.LevelName);

				this.Publish(new WorldMapBattleEvent() { Battle = battle });
			}
			else
			{
				this.ReturnToWorldMap();
			}
		}

		public void SkipTutorial(string nodeId)
		{
			Logger.Debug.Info($"{LogTag}.{nameof(SkipTutorial)}({nodeId})");
			StatusValueContainer statusValueContainer;
			if (this.mCampaignEntity.TryGetComponent(out statusValueContainer))
			{
				// Setting the tutorial trigger to 1 marks tutorials as handled before the
				// remaining battle is picked.
				statusValueContainer.SetModifiedValue(GameLogicIDs.CampaignStatusValues.SkipTutorial, 1f);
			}

			IGraphNode node = this.mNodeGraphSystem.GetGraphNodeFromId(nodeId);
			var storyBattles = node.StoryBattles;

			// Every story battle except the last one is deactivated, so the node offers only its
			// final story battle; a node with zero or one story battles changes nothing.
			for (int i = 0; i < storyBattles.Count - 1; i++)
			{
				node.Entity.DeactivateComponent(storyBattles[i]);
			}

			WorldMapBattle battle;
			if (node.GetWorldMapBattle(null, null, MissionOutcome.Victory, out battle))
			{
				this.mLastBattle = battle;

				this.LoadBattle(battle.BattleComponent.LevelName);

				this.Publish(new WorldMapBattleEvent() { Battle = battle });
			}
			else
			{
				this.ReturnToWorldMap();
			}
		}

		/// <summary>
		/// Return to the world map of the campaign state.
		/// </summary>
		[Obsolete("Use this.Publish(new StartLevelEvent(Level, true, new NullSavegameSnapshotStorage()); to return to the WorldMap")]
		public void ReturnToWorldMap()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", LogTag, nameof(this.ReturnToWorldMap)));

			WorldMapComponent worldMapComponent = mCampaignEntity.GetComponent<WorldMapComponent>();

			if (this.MissionController.Mission != null)
			{
				// Comparing against the world map level name stops the world map being reloaded
				// while it is already running.
				if (string.Equals(this.MissionController.Mission.Level.Name, worldMapComponent.LevelName))
				{
					Logger.Default.Error($"{LogTag}.On<StartLevelEvent>(): Return to WorldMap was requested when WorldMap was already loaded/running!");
					return;
				}

				// The outcome is copied to the last battle before leaving, so post-battle
				// processing sees the result.
				MissionOutcome outcome = this.MissionController.Mission.MissionOutcome;
				if (mLastBattle != null)
				{
					this.mLastBattle.Result = outcome;
				}

				this.MissionController.Mission.LeaveMission(outcome);
			}

			this.Publish(new StartLevelEvent(worldMapComponent.LevelName, false, new NullSavegameSnapshotStorage()));
		}

		/// <summary>
		/// Loads the battle.
		/// </summary>
		/// <param name="levelName">Level name.</param>
		public void LoadBattle(string levelName)
		{
			if (string.IsNullOrEmpty(levelName))
			{
				return;
			}

			// A running mission is cancelled before the new level starts, so only one mission is
			// active at a time.
			if (this.MissionController.Mission != null)
			{
				this.MissionController.Mission.LeaveMission(MissionOutcome.Abort);
			}

			this.Publish(new StartLevelEvent(levelName, false, new NullSavegameSnapshotStorage()));
		}

		/// <summary>
		/// Ends the current mission as won or lost.
		/// </summary>
		/// <param name="hasWon">Whether the mission was won.</param>
		public void OnMissionEnd(bool hasWon)
		{
			this.MissionController.Mission.OnMissionEnd(hasWon);
		}

		#endregion

		/// <summary>
		/// Sets the random seed.
		/// </summary>
		/// <param name="seed">New seed.</param>
		public void SetRandomSeed(SeedPackage seed)
		{
			Logger.Default.Info(string.Format("{0}{1}: newSeed: {2}", LogTag, nameof(this.SetRandomSeed), seed));
			this.mRandomNumberGenerator.UpdateSeeds(seed);
		}

		/// <summary>
		/// Setup the factions
		/// </summary>
		private void InitFactionSystem()
		{
			// Factions are created by the system itself here; the faction entities from
			// CreateFactions have to exist already for memberships to work.
			this.mFactionSystem.Initialize(this.mFactionSystem.CreateFactions());
			this.mFactionSystem.CreateMemberships();
		}
		
		/// <summary>
		/// Create some factions by default
		/// </summary>
		private void CreateFactions()
		{
			// Faction ids that have no template in the entity definitions are silently skipped.
			foreach (var id in GameLogicIDs.GetValueList<int>(typeof(GameLogicIDs.Factions)))
			{
				EntityTemplate entityTemplate;
				if (this.mSystemLayer.StaticData.GameData.EntityDefinitions.TryGetTemplate(id, out entityTemplate))
				{
					this.mEntityFactory.CreateEntityFromTemplate(entityTemplate);
				}
			}
		}

		/// <summary>
		/// Creates the campaign entity.
		/// </summary>
		/// <param name="difficulty">Difficulty.</param>
		private void CreateCampaignEntity(int difficulty)
		{
			this.mCampaignEntity = this.mEntitySystem.CreateEntity();
			this.MetaSystemsContext.CampaignEntity = mCampaignEntity;

			// Entity definition 720898 is the campaign template; it is instantiated as a copy
			// before being registered on the new entity.
			var campaignTemplate = (EntityTemplate)this.mSystemLayer.StaticData.GameData.EntityDefinitions[GameLogicIDs.TemplateIdentifiers.Campaign].Instantiate();
			this.mEntitySystem.Register(this.mCampaignEntity, campaignTemplate);

			StatusValueContainer statusValueContainer;
			if (this.mCampaignEntity.TryGetComponent(out statusValueContainer))
			{
				// The chosen difficulty is written to status value 1638400 of the campaign entity.
				statusValueContainer.SetModifiedValue(GameLogicIDs.CampaignStatusValues.Difficulty, difficulty);
			}

			var campaignDataComponent = mCampaignEntity.GetComponent<CampaignDataComponent>();
			campaignDataComponent.Guid = Guid.NewGuid();
			campaignDataComponent.SessionStart = DateTime.UtcNow;
			// A new campaign gets a new Guid and the next free campaign index, so its saves never
			// collide with those of an existing campaign.
			campaignDataComponent.CampaignIndex = this.mProfileLayer.SavegameManager.GetNextFreeCampaignIndex();
		}

		/// <summary>
		/// Inits the current campaign state entity.
		/// </summary>
		private void InitCampaignEntity()
		{
			var statusValueContainer = this.mCampaignEntity.GetComponent<StatusValueContainer>();

			// The visual state wraps the campaign's status values, so it needs a campaign entity
			// that has a StatusValueContainer.
			this.mEntitySystem.AddComponent(this.mCampaignEntity, new CampaignVisualStateComponent(statusValueContainer));
		}

		/// <summary>
		/// Sets the hint system.
		/// </summary>
		private void InitWorldMapHintSystem()
		{
			var hintSystem = new WorldMapHintSystem(this.MetaSystemsContext);
			// The hint system is added once for each new or loaded campaign.
			this.MetaSystemsContext.Add(hintSystem);
		}

		/// <summary>
		/// Creates the spawned world map agents.
		/// </summary>
		private void CreateSpawnedWorldMapAgents()
		{
			foreach (var entityWithSpawnComponents in this.mNodeGraphSystem.NodeGraph.GraphNodes
				.Where(p => p.Entity.HasComponent<NodeSpawnComponent>())
				.Select(e => new { Node = e, SpawnComponents = e.Entity.GetComponents<NodeSpawnComponent>() })
				.ToArray())
			{
				foreach (NodeSpawnComponent spawnComponent in entityWithSpawnComponents.SpawnComponents)
				{
					//Get spawn node + target position
					int referenceNodeTemplate = spawnComponent.TemplateId;
					EntityTemplate nodeTemplate = this.mSystemLayer.StaticData.GameData.EntityDefinitions[referenceNodeTemplate];

					Entity spawnedEntity = this.mEntityFactory.CreateEntityFromTemplate(nodeTemplate);
					// The spawned agent is placed on the node that owns the spawn component and
					// then registered with the node graph.
					spawnedEntity.AddComponent(new NodeGraphPositionComponent { NodeId = entityWithSpawnComponents.Node.Id });
					this.mNodeGraphSystem.Update(spawnedEntity);
				}
			}
		}
		

		/// <summary>
		/// Assign players
		/// </summary>
		private void AssignMercenariesToFirstUser()
		{
			this.mEntitySystem.ExecuteForComponent<ControlComponent>((entity, controlComponent) =>
			{
				if (!controlComponent.IsAIControlled)
				{
					controlComponent.PlayerId = 1;
				}
			});
		}

		private void AssignMercenariesToUser(int[] mercenaryIds, int[] mercenaryPlayerAssignment)
		{
			this.mEntitySystem.ExecuteForComponent<ControlComponent, TemplateReferenceComponent>((entity, controlComponent, templateReferenceComponent) =>
			{
				int idxMerc = Array.IndexOf(mercenaryIds, templateReferenceComponent.Reference);
				// Only mercenaries whose template reference appears in mercenaryIds are
				// reassigned, and only when the assignment array has an entry at the same index;
				// an empty assignment array leaves every ControlComponent as it was.
				if (idxMerc >= 0 && idxMerc < mercenaryPlayerAssignment.Length)
				{
					// Player ids here are one-based, so an assignment value of 0 becomes player 1
					// and a value of 2 becomes player 3.
					controlComponent.PlayerId = 1 + mercenaryPlayerAssignment[idxMerc];
					if (this.MultiplayerManager.IsMultiplayerGame)
					{
						// In a multiplayer game this undoes the +1 and caps the id at the number
						// of players: with two players, an assignment of 0 yields 0 and an
						// assignment of 5 yields min(5, 2) = 2.
						controlComponent.PlayerId = Math.Min(controlComponent.PlayerId - 1, this.MultiplayerManager.NumberOfPlayers);
					}
				}
			});
		}


		/// <summary>
		/// Create the Player agents to control
		/// </summary>
		private void CreateMercenaries(int[] mercenaryIds)
		{
			// An empty selection creates every player agent template in place of a chosen set.
			if(mercenaryIds.Length == 0)
			{
				foreach (var entityTemplate in this.mSystemLayer.StaticData.GameData.EntityDefinitions.GetPlayerAgentTemplates())
				{
					this.mEntityFactory.CreateEntityFromTemplate(entityTemplate);
				}
			}
			else
			{
				foreach (var id in mercenaryIds)
				{
					this.mEntityFactory.CreateEntityFromTemplateId(id);
				}
			}
		}

		private void InitNodeGraph()
		{
			// Links are attached to the node entities before the NodeGraph is built, so the graph
			// is constructed with its connections already in place.
			this.InitGraphNodeLinks();
			// Each call builds and registers a new node graph system.
			this.mNodeGraphSystem = new NodeGraphSystem(this.mEntitySystem, new NodeGraph(this.mEntitySystem));
			this.mEventSystem.Register(this.mNodeGraphSystem);

			this.MetaSystemsContext.NodeGraphSystem = this.mNodeGraphSystem;
		}

		private void PrepareNodeEntity(Entity entity, NodeDefinitionScriptableObject nodeDefinition)
		{
			entity.GetComponent<GraphNodeComponent>().Id = nodeDefinition.Id;
			entity.GetComponent<GraphNodeComponent>().GroupId = nodeDefinition.GroupID;
		}

		private void CreateNewNodeGraph()
		{
			foreach (var nodeDefinition in GetNodeDefinitions())
			{
				EntityTemplate template;
				if (this.mSystemLayer.StaticData.GameData.EntityDefinitions.TryGetTemplate(nodeDefinition.Template,
					out template))
				{
					var nodeEntity = this.mEntityFactory.CreateEntityFromTemplate(template);
					this.PrepareNodeEntity(nodeEntity, nodeDefinition);
				}
				else
				{
					Logger.Debug.Warning(
						"CampaignLayer: template " + nodeDefinition.Template + " not found in NodeTemplates");
				}
			}
		}

		private void InitGraphNodeLinks()
		{
			var nodeDefinitions = GetNodeDefinitions();
			var entitiesWithGraphNodeComponent = this.mEntitySystem.GetEntitiesAndComponent<GraphNodeComponent>();

			Dictionary<NodeDefinitionScriptableObject, Entity> nodeDefinitionToEntityLookup = new Dictionary<NodeDefinitionScriptableObject, Entity>();

			// add the entities to our definition lookup
			foreach (var graphNode in entitiesWithGraphNodeComponent)
			{
				NodeDefinitionScriptableObject nodeDefinition =
					nodeDefinitions.Find(n => n.Id == graphNode.Value.Id);
				if (nodeDefinition != null)
				{
					// Duplicate node ids are logged and only the first entity is kept, so the
					// links use one entity per definition.
					if (!nodeDefinitionToEntityLookup.ContainsKey(nodeDefinition))
					{
						nodeDefinitionToEntityLookup.Add(nodeDefinition, graphNode.Key);
					}
					else
					{
						Logger.Default.Error(
							$"{nameof(InitGraphNodeLinks)}: NodeDefinition '{nodeDefinition.Id}' already added to the lookup: Do you have two entities with the same nodeid?");
					}
				}
				else
				{
					Logger.Default.Error($"{nameof(InitGraphNodeLinks)}: No nodedefinition for '{graphNode.Value.Id}' found!");
				}
			}

			foreach (var nodeDefinition in nodeDefinitionToEntityLookup)
			{
				var currentEntity = nodeDefinition.Value;

				foreach (var nextNodeDefinition in nodeDefinition.Key.Nodes)
				{
					NodeDefinitionScriptableObject nodeDefinitionNextNode = nextNodeDefinition.Node;
					if (nodeDefinitionNextNode == null)
					{
						continue;
					}

					// A link whose target definition has no entity throws KeyNotFoundException
					// here; an empty link slot is skipped above.
					var nextLink = new GraphNodeLinkComponent(nodeDefinitionToEntityLookup[nodeDefinitionNextNode]);
					this.mEntitySystem.AddComponent(currentEntity, nextLink);
				}
			}
		}

		/// <summary>
		/// Passes the cached visualization items to the current mission's visualization manager.
		/// </summary>
		private void ProcessVisualizationCache()
		{
			// Items are only drained when a mission with a visualization manager exists; otherwise
			// they stay in FIFO order for a later call.
			if (this.MissionController?.Mission?.VisualizationManager != null)
			{
				while (this.mVisualizationCache.Count > 0)
				{
					this.MissionController.Mission.VisualizationManager.EnqueueVisualizationItem(this.mVisualizationCache.Dequeue());
				}
			}
		}

		/// <summary>
		/// Helper function for disconnecting a multiplayer game. Depending on the <paramref name="returnToMainMenu"/> the
		/// function also disconnects the player if still connected and loads the MainMenu
		/// </summary>
		void DisconnectMultiplayerGame(PlatformError error, bool returnToMainMenu)
		{
			// With returnToMainMenu false the session continues: partners are notified, and once
			// the error is dismissed the host regains control of all player agents.
			if (!returnToMainMenu)
			{
				SendEvent(new MultiplayerPartnerLost());

				mVisualizationCache.Enqueue(new PlatformErrorVisualization(mPlatform, error, ResetPlayerControlComponent, null));
			}
			else
			{
				//Used for disconnecting the multiplayer manager
				MultiplayerManager.Reset("DisconnectMultiplayerGame");

				mVisualizationCache.Enqueue(new PlatformErrorVisualization(mPlatform, error, () => 
				{
					mProfileLayer.MainMenuManager.LoadMainMenuFromCampaign(null);
				}, null));
			}

			// If no mission or visualization manager is active, the error stays queued until the
			// next ClientMissionReadyEvent or BattleReadyForTurnEvent drains the cache.
			ProcessVisualizationCache();
		}

		/// <summary>
		/// Helper function to send an Event to the EventPublisher.
		/// Since the EventPublisher expects an IEvent, the generic type
		/// make sure this works.
		/// </summary>
		void SendEvent<T> (T @event) where T : IEvent
		{
			// The publisher is disposed right after one event, so each event is sent through its
			// own short-lived publisher.
			using (var publisher = new EventPublisher(mEventSystem))
			{
				publisher.PublishEvent(@event);
			}
		}

		/// <summary>
		/// Let the player controll the first Mercenary again
		/// </summary>
		void ResetPlayerControlComponent()
		{
			// Activity 350 is run once for every player agent with a ControlComponent, with
			// PlayerId 1 in its context, and all skills are activated in a single batch.
			Activity activity = mSystemLayer.StaticData.Globals.Activities[350];
			List<SkillParameter> parameters = new List<SkillParameter>();
			mEntitySystem.ExecuteForComponent<IsPlayerAgentComponent>((agent, component) =>
			{
				ControlComponent controlComponent;
				if (agent.TryGetComponent(out controlComponent))
				{
					var activityContext = new SerializableActivityContext();
					activityContext.AddNumber(TriggerActivity.ContextEntries.PlayerId, 1);
					parameters.Add(new SkillParameter
					{
						Skill = activity,
						ExecutingEntity = agent,
						TargetPosition = IntVector2D.Zero,
						ActivityContext = activityContext,
						SourceEntity = agent,
						TargetAreaId = 0,
						TargetEntity = agent
					});
				}
			});
			// When no mission or command interface is active, the collected parameters are dropped
			// and nothing is activated.
			MissionController?.Mission?.InteractionServices?.MissionCommands?.ActivateSkills(parameters);
		}

		void OnKickedOut ()
		{
			DisconnectMultiplayerGame(PlatformError.KickedOut, true);
		}

		/// <summary>
		/// Called when a player has disconnected from the game. different behaviour for each client.
		/// </summary>
		void OnPlayerDisconnected(MultiplayerUserId player)
		{
			// A disconnect this client asked for itself (kicking an unresponsive guest) sets the
			// flag first, so that expected disconnect shows no error; the flag is always cleared
			// afterwards, so only the next disconnect is ever suppressed.
			if (!mDisconnectRequested)
			{
				// The host keeps playing and takes back the guest's mercenaries, while a guest
				// cannot continue without the host and is sent back to the main menu.
				if (MultiplayerManager.IsHost)
				{
					DisconnectMultiplayerGame(PlatformError.ClientDisconnected, false);
				}
				else
				{
					DisconnectMultiplayerGame(PlatformError.HostDisconnected, true);
				}
			}
			mDisconnectRequested = false;
		}

		/// <summary>
		/// Called when the connection to the multiplayer service was lost.
		/// </summary>
		void OnServiceDisconnected()
		{
			DisconnectMultiplayerGame(PlatformError.ServiceDisconnected, true);
		}

		void OnPlayerUnresponsive()
		{
			mPlatform.ShowNotification(PlatformError.PlayerUnresponsive, () =>
			{
				if (this.MultiplayerManager.IsHost)
				{
					// user has accepted to kick the non responsive player
					// reset the players control component before kicking them
					SendEvent(new MultiplayerPartnerLost());
					// Control is taken back before the kick, so no mercenary is left bound to the
					// player who is about to leave.
					ResetPlayerControlComponent();
					// This must be set before DisconnectUser, because the resulting
					// PlayerDisconnected callback reads it to skip the error dialog.
					mDisconnectRequested = true;
					this.MultiplayerManager.DisconnectUser(this.MultiplayerManager.CurrentLobby.Guest(0));
				}
				else
				{
					MultiplayerManager.Reset("Unresponsive player");
					this.ProfileLayer.MainMenuManager.LoadMainMenuFromCampaign(null);
				}
			}, () =>
			{
				// Declining the kick restarts the unresponsive timer, so the prompt can appear
				// again if the partner stays silent.
				MultiplayerManager.ResetUnresponsiveTimer();
			});
		}

		/// <summary>
		/// Disconnects the multiplayer game if the player is no longer connected to the multiplayer service.
		/// </summary>
		void OnOnlineStateChanged()
		{
			// This only reacts to going offline during a multiplayer game; coming back online or
			// going offline in single player does nothing.
			if (!mPlatform.IsOnline && MultiplayerManager.IsMultiplayerGame)
			{
				// Whether the device still has a local network picks which error is shown; both
				// cases return to the main menu.
				if (mPlatform.IsNetworkConnected)
				{
					// disconnect to the internet but still in local network
					DisconnectMultiplayerGame(PlatformError.ServiceDisconnected, true);
				}
				else
				{
					// disconnected from internet and local network
					DisconnectMultiplayerGame(PlatformError.NetworkDisconnected, true);
				}
			}
		}

		void OnMultiplayerRequested()
		{
			// The victory window is closed first so it does not stay on screen over the main menu
			// transition.
			if (CloseVictoryWindow != null)
			{
				CloseVictoryWindow();
			}
			// With no end window open, returning to the main menu is queued as a visualization
			// item, so it runs after any visualizations already waiting instead of cutting them
			// off.
			if (!EndWindowWasOpen)
			{
				// we collect those visualizations so they get shown once we are returning to the map, if for example a reward window
				// was shown when a multiplayerRequest is arrived.
				mVisualizationCache.Enqueue(new ActionAsVisualizationItem(() =>
				{
					mProfileLayer.MainMenuManager.LoadMainMenuFromCampaign(null);
				}));
				ProcessVisualizationCache();
			}
			else
			{
				// for this scenario there is still an open end window (this might be a reward window) which is closed after we are 
				// loading the main menu. So the request is directly honered.
				mProfileLayer.MainMenuManager.LoadMainMenuFromCampaign(null);
				// The flag is cleared so a later multiplayer request goes through the queued path
				// again.
				EndWindowWasOpen = false;
			}
		}

		/// <summary>
		/// Node Definitions from the resources
		/// </summary>
		/// <returns>The node definitions.</returns>
		static List<NodeDefinitionScriptableObject> GetNodeDefinitions()
		{
			// Definitions are loaded from the Resources folder "NodeGraph" on every call, by both
			// graph creation and link setup.
			var nodeDefinitions = Resources.LoadAll<NodeDefinitionScriptableObject>("NodeGraph").ToList();

			return nodeDefinitions;
		}
		
		#region Snapshot
		
		/// <summary>
		/// The last battle is stored by node id, level name and enemy id; 0 means there was no
		/// enemy agent.
		/// </summary>
		public GameStateControllerSnapshot GetSnapshot()
		{
			return new GameStateControllerSnapshot()
			{
				Battle = this.mLastBattle == null ? null : new GameStateControllerSnapshot.BattleSnapshot()
				{
					EnemyEntity = this.mLastBattle.EnemyAgent?.Id ?? 0,
					Level = this.mLastBattle.BattleComponent.LevelName,
					NodeId = this.mLastBattle.GraphNode.Id,
				}
			};
		}

		/// <summary>
		/// If mLastBattle hasn't been set in ApplySnapshot() yet, then we use the information contained
		/// in the MissionInitialisation to initialize the fallback. This is required for multiplayer mercenary 
		/// battles because they get to the mission less straightforward.
		/// </summary>
		/// <param name="graphNode">Graph node.</param>
		/// <param name="battleComponent">Battle component.</param>
		/// <param name="enemyAgent">Enemy agent.</param>
		public void SetLastBattleFallback(IGraphNode graphNode, IBattleComponent battleComponent, Entity enemyAgent)
		{
			// This fills the battle only when a snapshot or battle event has not set one already.
			if (this.mLastBattle == null)
			{
				this.mLastBattle = new WorldMapBattle(graphNode, battleComponent, enemyAgent);
			}
		}
		
		public void ApplySnapshot(GameStateControllerSnapshot snapshot)
		{
			if (snapshot.Battle != null)
			{
				var playerEntity = 
					this.mEntitySystem.Query(e =>
					                         {
						                         WorldMapAgentComponent worldMapAgentComponent;
						                         return e.TryGetComponent(out worldMapAgentComponent) && worldMapAgentComponent.IsPlayer;
					                         }).FirstOrDefault();
				
				// Without a player agent on the world map, nothing is restored.
				if (playerEntity == null)
				{
					Logger.Default.Error($"{LogTag}.{nameof(this.ApplySnapshot)}(): player entity not present on worldmap!");
					return;
				}
				var graphNode =this.mNodeGraphSystem.GetGraphNodeFromId(snapshot.Battle.NodeId);
				// Story battles are searched before regular battle levels with the same level
				// name; if neither matches, the last battle stays unchanged.
				var battleComponent = (IBattleComponent)graphNode.StoryBattles.Find(s=>s.LevelName == snapshot.Battle.Level) ?? graphNode.BattleLevelComponents.FirstOrDefault(s => s.LevelName == snapshot.Battle.Level);

				if (battleComponent != null)
				{
					Entity enemyEntity = null;
					// An enemy id of 0 restores the battle without an enemy, and an enemy that
					// cannot be found is logged and also leaves the enemy null.
					if (snapshot.Battle.EnemyEntity != 0 && !this.mEntitySystem.TryGet(snapshot.Battle.EnemyEntity, out enemyEntity))
					{
						Logger.Default.Error($"{LogTag}.{nameof(this.ApplySnapshot)}(): Couldn't find enemy '{snapshot.Battle.EnemyEntity}' to restore {nameof(this.mLastBattle)}");
					}
					this.mLastBattle = new WorldMapBattle(graphNode, battleComponent, enemyEntity);
				}
			}
		}

		#endregion
		
		#region private fields

		private readonly Queue<IVisualizationItem> mVisualizationCache = new Queue<IVisualizationItem>();
		#endregion
	}
}
