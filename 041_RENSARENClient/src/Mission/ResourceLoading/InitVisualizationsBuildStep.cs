/*
 * Builds the mission's visual layer in one pass: it creates the main camera and its control
 * modules, a shared visual entity registry, the scene, the combat and end-screen UI, the timeline
 * and storyboard factories and the selection visualizations, then joins them in a
 * VisualizationManager. Execute must build the camera first, because the cell drag controller,
 * grid picker and selection visualizations take its camera, and the storyboard factory takes its
 * follow and move-to modules. The scene must exist before the snapping modules and storyboard
 * factory are wired to it. Context.Result collects updatables, disposables and the finished World,
 * and OnFinishedCallback runs only after all of this is wired.
 */
using System.Linq;
using Dalvevio.Unity;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.ResourceLoading;
using Dalvevio.Core.Compatibility.Promises;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.ClientConnectionState;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Interfaces.Mission.ResourceLoading;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Agents;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Mission.Timer;
using RENSAREN.Client.Tutorial;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Camera;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Client.Visualization.Tiles;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.Core.Compability.Timing;
using RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.ServerClientCommons.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Gameworld.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Matchmaking;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.KeyframeAnimation;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using RENSAREN.UnityCommons.Visualization.Camera;
using RENSAREN.UnityCommons.Visualization.Camera.Unity;
using RENSAREN.UnityCommons.Visualization.Utilities;
using RENSAREN.UnityCommons.KeyframeAnimation;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Client.Mission.Player;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	using IMovementRangeVisualizationPart = RENSAREN.Client.Interfaces.Visualization.Picker.IMovementRangeVisualizationPart;
	using IScene = RENSAREN.Client.Interfaces.Visualization.IScene;
	using IVisualEntityRegistry = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntityRegistry;
	/// <summary>
	/// A mission build step whose constructor arguments are kept in readonly fields so Execute and
	/// its helpers can reach them alongside the shared Context.
	/// </summary>
	public class InitVisualizationsBuildStep : AMissionBuildStep
	{
		/// <summary>
		/// Only stores the arguments and checks none of them, so a null argument surfaces only when
		/// Execute or a helper dereferences it.
		/// </summary>
		public InitVisualizationsBuildStep(IMissionBuilderContext context, IPresentationData presentationData, IStaticData staticData, IClientPlayerInfoCollection playerInfos, string levelName, IMetaGameplayCommunicationAdapter metaGameplayCommunication, ITutorialSystem tutorialSystem, RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType matchType, IMatchSpecificData matchSpecificData, IMetaGameplayInstance metaGameplayInstance, IUpdateDispatcher updateDispatcher, IMissionEndTransitionController missionEndTransitionController, IServiceFactory serviceFactory)
			: base(context)
		{
			mMetaGameplayInstance = metaGameplayInstance;
			mUpdateDispatcher = updateDispatcher;
			mMissionEndTransitionController = missionEndTransitionController;
			mServiceFactory = serviceFactory;
			mStaticData = staticData;
			mMetaGameplayCommunication = metaGameplayCommunication;
			mPresentationData = presentationData;
			mPlayerInfos = playerInfos;
			mLevelName = levelName;
			mTutorialSystem = tutorialSystem;
			mMatchType = matchType;
			mMatchSpecificData = matchSpecificData;
		}

		public override void Execute()
		{
			// One input mapping is shared by every camera input module and the grid picker, so all
			// of them read the same bindings.
			IInputMapping inputMapping = Context.UiFactory.InputMapping;
			FollowTargetModule cameraFollowModule;
			MoveToTargetModule cameraMoveToModule;
			CameraInputModule cameraInputModule;
			BorderScrollingModule areaOfEffectBorderScrollingModule;
			CameraSnappingInputModule cameraSnappingInputModule;
			// The turn length comes from the match-specific data, given the configured base
			// seconds and the local player ID. The same value feeds the scene's TurnTimer and the
			// combat UI data, so the countdown and its display agree.
			var turnTime = mMatchSpecificData.GetTurnTime(Context.BaseConfiguration.TurnTimeInSeconds, Context.Adapter.PlayerID);
			// The out parameters carry modules needed later: follow and move-to go to the
			// storyboard factory, the input module goes to the skill camera, the area-of-effect
			// border scroller goes to the cell drag controller, and the snapping module is pointed
			// at the scene.
			var mainCamera = CreateCamera(inputMapping, out cameraFollowModule, out cameraMoveToModule, out cameraInputModule, out areaOfEffectBorderScrollingModule, out cameraSnappingInputModule);
			// The single registry is shared by the scene's VisualEntityManager, the selection
			// visualization parts, the tutorial action receiver and Context.Result, which updates
			// it.
			var registry = new VisualEntityRegistry();
			// The drag controller gets the disabled area-of-effect border scrolling module, not
			// the platform-dependent one, along with the map's game grid.
			var cellDragController = Context.UiFactory.GetCellDragController(mainCamera.Camera, areaOfEffectBorderScrollingModule, GameworldBootstrapper.MapRepresentation.GameGrid);
			var scene = CreateScene(registry, cellDragController, mPlayerInfos, turnTime);
			// This has to come after CreateScene. A method group is passed rather than a value, so
			// the snap direction can consult the scene's player index when it is needed.
			cameraSnappingInputModule.SetSnapDirection(scene.GetPlayerIndex);
			var tempRotationComponent = new AlignObjectsToPlayersView(Context.BaseConfiguration.RotateWithPlayerRootObjectName, Context.BaseConfiguration.RotateWithPlayerAngles);
			// Uses the same player index source as camera snapping, so objects under the
			// configured root rotate consistently with the camera's snap direction.
			tempRotationComponent.SetSnapDirection(scene.GetPlayerIndex);
			// Player matching is delegated to the scene through a lambda. The end screen also
			// receives the debriefing trigger ID taken from the match-specific data.
			var missionEndScreenManager = Context.UiManager.CreateMissionEndScreenManager(Context.UiFactory.LogicRoot, id => scene.MatchesPlayer(id), Context.MatchStatisticsProvider, mMetaGameplayCommunication, mStaticData, mPlayerInfos, mMatchType, mMetaGameplayInstance, mMatchSpecificData.GetTriggerIdForDebriefing(), mMissionEndTransitionController, mServiceFactory);
			// This call runs before CreateVisualAgentFactory, which reads
			// Context.UiManager.CombatUserInterface. The UI data bundles the camera, turn time,
			// chat, connection state and reconnect dispatcher.
			Context.UiManager.CreateCombatUserInterface(scene, CreateCombatUserInterfaceData(mainCamera, mPlayerInfos, turnTime, Context.ChatViewModel, Context.ChannelPromise, Context.ClientConnectionStateDispatcher, Context.GameworldBootstrapper.GameworldController, Context.TutorialSystem));
			// Three timeline prefab pools, each with a Min of 4. The resulting factory is shared
			// by the visual entity factory and the storyboard factory.
			var timelineFactory = new TimelineFactory(new[]
			{
				new TimeLinePool { Min = 4, PrefabPath = @"FX/Prefabs/AgentTimeline" },
				new TimeLinePool { Min = 4, PrefabPath = @"FX/Prefabs/ChampDeathTimeline" },
				new TimeLinePool { Min = 4, PrefabPath = @"FX/Prefabs/ChampAetherTimeline" }
			});
			var visualEntityFactory = CreateVisualAgentFactory(timelineFactory);
			// The same cameraFollowModule instance fills two parameters here. The storyboard
			// factory also gets both tutorial systems, the end-screen manager and the achievement
			// popup controller.
			var storyboardFactory = new StoryboardFactory(scene, cameraFollowModule, cameraMoveToModule, Context.Result, missionEndScreenManager, cameraFollowModule, mPresentationData, mTutorialSystem, visualEntityFactory, Context.UiManager, Context.TutorialSystem, timelineFactory, Context.UserInterfaceContext.AchievementPopupController);
			// The queue is registered with Context.Result just below, so it advances with the
			// other updatables.
			var storyboardQueue = new TurnbasedContinuosVisualizationItemQueue();
			// The camera updater is registered before the queue and the registry, so the camera is
			// the first of these three to be added.
			Context.Result.Register(new CameraUpdater(new[] { mainCamera }));
			Context.Result.Register(storyboardQueue);
			Context.Result.Register(registry); // update the registry once each step
			// The grid picker needs the finished scene and the main camera, so it is created only
			// after both exist.
			var gridPicker = CreateGridPicker(scene, mainCamera, inputMapping);
			var selectionVisualization = CreateSelectionVisualization(registry, mainCamera, cameraInputModule, cellDragController);
			// The commentator and audience singletons go to the injected update dispatcher rather
			// than Context.Result.
			mUpdateDispatcher.Register(CommentatorFactory.Instance);
			mUpdateDispatcher.Register(AudienceFactory.Instance);
			// Tracks battle state from the scene and the bootstrapper's entity system, taking the
			// match type into account.
			var battleStateBookKeeper = new BattleStateBookKeeper(scene, Context.GameworldBootstrapper.EntitySystem, mMatchType);
			// Joins everything built so far. A fresh TimeManager is created for this
			// visualization.
			var world = new VisualizationManager(mainCamera, visualEntityFactory, storyboardFactory, scene, storyboardQueue, gridPicker, selectionVisualization, new TimeManager(), mTutorialSystem, Context.TutorialSystem, battleStateBookKeeper);
			// Pre-caches every player's character skins once the factory exists, before the
			// gameworld starts sending feedback.
			PreCacheVisualEntities(visualEntityFactory);
			// The gameworld receives a single feedback target, so the statistics provider and the
			// visualization are bundled in one composite.
			var feedback = new CompositeGameworldPresentationSystem();
			feedback.Add(Context.MatchStatisticsProvider);
			feedback.Add(world);
			GameworldBootstrapper.SetGameworldFeedback(feedback);
			// World is set on the shared result only after feedback is hooked up.
			Context.Result.World = world;
			// The tutorial receiver works on the same registry. The disposable below resets it
			// when Context.Result disposes what it holds, so the receiver does not outlive the
			// mission.
			Context.TutorialSystem.Set(new MissionTutorialActionReceiver(registry));
			Context.Result.RegisterDisposable(new ResetMissionTutorialActionReceiver(Context.TutorialSystem));
			// Signals that the step is done, so it must stay after all wiring and registration.
			OnFinishedCallback();
			Logger.Info("InitVisualizationsBuildStep.Execute(): InitVisualization Build step finished");
		}

		private void PreCacheVisualEntities(VisualEntityFactory visualEntityFactory)
		{
			// Iterates every player in the gamelogic view of the collection, opponents included.
			foreach (var playerInfo in mPlayerInfos.AsGamelogicCollection())
			{
				PreCachePlayerEntities(visualEntityFactory, playerInfo);
			}
		}

		private void PreCachePlayerEntities(VisualEntityFactory visualEntityFactory, IPlayerInfo playerInfo)
		{
			foreach (var characterInfo in playerInfo.Characters)
			{
				// The presentation data is looked up by each character's skin ID and cached
				// together with the owning player's ID, so two players with the same skin are
				// cached under separate IDs.
				var presentationData = mStaticData.PresentationData.Skins(characterInfo.SkinId);
				visualEntityFactory.Cache(presentationData, playerInfo.ID);
			}
		}

		/// <summary>
		/// UpdateDispatcher is set to Context.Result, the same object that updates the turn timer,
		/// camera and registry, so the UI ticks together with them.
		/// </summary>
		private CombatUserInterfaceData CreateCombatUserInterfaceData(ICameraController mainCamera, IClientPlayerInfoCollection playerInfos, float turnTime, IChatViewModel chatViewModel, IPromise<IChatChannelViewModel> channelPromise, IClientConnectionStateDispatcher clientConnectionStateDispatcher, IMissionReconnectDispatcher reconnectDispatcher, IReactiveTutorialSystem tutorialSystem)
		{
			return new CombatUserInterfaceData
			       	{
			       		ChannelPromise = channelPromise,
			       		ChatViewModel = chatViewModel,
			       		TurnTimeInSeconds = turnTime,
			       		MainCamera = mainCamera,
			       		UpdateDispatcher = Context.Result,
			       		UiConfig = Context.BaseConfiguration.UI,
			       		PlayerInfos = playerInfos,
			       		MatchType = mMatchType,
			       		ReactiveTutorialSystem = tutorialSystem,
			       		ClientConnectionStateDispatcher = clientConnectionStateDispatcher,
			       		ReconnectDispatcher = reconnectDispatcher,
			       		StaticData = mStaticData,
			       		LevelName = mLevelName
			       	};
		}

		/// <summary>
		/// Builds the selection, tiles, turn timer and entity manager that the Scene wraps. Every
		/// cell-based part shares the map's GameGrid.
		/// </summary>
		private Scene CreateScene(IVisualEntityRegistry visualEntityRegistry, ICellDragController cellDragController, IClientPlayerInfoCollection playerInfos, float turnTime)
		{
			var map = GameworldBootstrapper.MapRepresentation;
			// The action verificator is derived from the map and used by the selection to check
			// actions.
			var actionVerificator = ActionVerificator.Create(map);
			var cellHandler = map.GameGrid;
			var gamelogicController = new CoreHelperComponent(Context.GameworldBootstrapper.GameworldController.Gameworld.EntitySystem);
			var anchorInitializer = new AreaOfEffectAnchorInitializer(cellHandler, gamelogicController);
			// Anchor positions for area-of-effect skills are driven by the shared cell drag
			// controller and initialized from grid cells and entity data.
			var anchorController = new AreaOfEffectAnchorController(cellDragController, anchorInitializer);
			var selection = Visualization.Selection.CreateSelection(Context.Result, actionVerificator, anchorController);
			VisualTileManager visualTiles = new VisualTileManager();
			VisualTileFactory visualTileFactory = new VisualTileFactory(mPresentationData.Mission.TilePrefab, new PrefabFactory("Tiles"), map);
			// Tiles are created for the grid's cells using the mission's tile prefab.
			visualTiles.Initialize(cellHandler, visualTileFactory);
			var turnTimer = new TurnTimer(turnTime);
			// The timer starts paused under the key "visualization", so the turn countdown does
			// not run right after the build.
			turnTimer.Pause("visualization");
			var turnTimeoutHandler = new TurnTimeoutHandler(turnTimer, selection);
			// Registered with Context.Result so it advances with the rest of the update loop.
			Context.Result.Register(turnTimer);
			// Picks the first non-opponent player's ID. First() throws InvalidOperationException
			// if the collection is empty or every entry is an opponent. The Scene separately
			// receives Context.Adapter.PlayerID.
			var playerId = (from p in playerInfos where !p.IsOpponent select p.ID).First();
			// The pause handler watches the gameworld controller and the connection state for that
			// player ID and acts on the shared timer.
			var turnTimerPauseHandler = new TurnTimerPauseHandler(Context.GameworldBootstrapper.GameworldController, Context.ClientConnectionStateDispatcher, Context.Result, turnTimer, playerId);
			VisualEntityManager visualEntityManager = new VisualEntityManager(visualEntityRegistry);
			return new Scene(selection, visualEntityManager, visualTiles, cellHandler, turnTimeoutHandler, Context.Adapter.PlayerID, playerInfos, GameworldBootstrapper.CoreAgentPowersController, turnTimerPauseHandler);
		}

		/// <summary>
		/// Builds one visualization per selection kind (movement, attack, area of effect, spawn,
		/// opponent), all over the same map grid and registry.
		/// </summary>
		private SelectionVisualization CreateSelectionVisualization(IVisualEntityRegistry visualEntityRegistry, ICameraController mainCamera, ICameraControllerModule cameraInputModule, ICellDragController cellDragController)
		{
			var map = GameworldBootstrapper.MapRepresentation;
			var cellHandler = map.GameGrid;
			// Area-of-effect targeting gets its own skill camera controller, built on the main
			// camera's input module.
			var cameraController = Context.UiFactory.CreateSkillCameraController(mainCamera.Camera, cameraInputModule, cellHandler);
			var agentPropertyQuery = new AgentPropertyQuery(Context.GameworldBootstrapper.EntitySystem);
			// The movement, attack and spawn parts each create their own mouse position tracker
			// from the main camera and grid.
			var movementVisualizationPart = CreateMovementRangeVisualization(visualEntityRegistry, map, mainCamera);
			var attackVisualizationPart = CreateAttackRangeVisualization(visualEntityRegistry, map, agentPropertyQuery, mainCamera);
			// The anchor visualization shares the drag controller with the scene's anchor
			// controller, so both see the same dragged position.
			var anchorVisualizationPart = new AreaOfEffectAnchorVisualization(cellDragController, new PrefabFactory("Active Anchor Position (Area Of Effect)"), cellHandler);
			var areaOfEffectVisualizationPart = CreateAreaOfEffectVisualization(visualEntityRegistry, cameraController, map, anchorVisualizationPart, agentPropertyQuery);
			var spawnVisualizationPart = CreateSpawnVisualization(map, mainCamera, visualEntityRegistry);
			var opponentVisualizationPart = CreateOpponentVisualization(map);
			return new SelectionVisualization(attackVisualizationPart, movementVisualizationPart, areaOfEffectVisualizationPart, spawnVisualizationPart, opponentVisualizationPart);
		}

		private static OpponentVisualization CreateOpponentVisualization(IMapRepresentation mapRepresentation)
		{
			// An empty parts array, so the opponent visualization is built with no parts.
			return new OpponentVisualization(mapRepresentation, new IOpponentVisualizationPart[0]);
		}

		private MovementRangeVisualization CreateMovementRangeVisualization(IVisualEntityRegistry visualEntityRegistry, IMapRepresentation mapRepresentation, ICameraController mainCamera)
		{
			// Available cells are shown with the "Available Target Visualization" prefab plus a
			// GUI walk-range prefab path.
			var availableCellVisualizer = new AvailableCellsVisualizer(new CellVisualization(mapRepresentation, new PrefabFactory("Available Target Visualization")), "GUI\\Prefabs\\GridWalkRange_idle_UI_Prefab");
			var mousePositionTracker = Context.UiFactory.GetMousePositionTracker(mainCamera.Camera, mapRepresentation.GameGrid);
			var selectedTileVisualization = new SelectedTileVisualization(visualEntityRegistry, mousePositionTracker, new CellVisualization(mapRepresentation, new PrefabFactory("Selected tile (movement)")));
			// Parts are passed in this order: available cells, then the selected tile.
			return new MovementRangeVisualization(mapRepresentation, new IMovementRangeVisualizationPart[] { availableCellVisualizer, selectedTileVisualization });
		}

		private AttackRangeVisualization CreateAttackRangeVisualization(IVisualEntityRegistry visualEntityRegistry, IMapRepresentation mapRepresentation, IAgentPropertyQuery agentPropertyQuery, ICameraController mainCamera)
		{
			// The same outline marker path is used again for area-of-effect selection.
			var outlineVisualizer = OutlineVisualizer.Create(@"GridVisualization\OutlineMarkers_2_0\AttackRangeOutline\OutlineMarker", mapRepresentation.GameGrid);
			var targetEvaluator = new TargetEvaluator(visualEntityRegistry);
			var agentRangeVisualizer = new AvailableTargetVisualizer(new CellVisualization(mapRepresentation, new PrefabFactory("Available Target Visualization")), agentPropertyQuery);
			var mousePositionTracker = Context.UiFactory.GetMousePositionTracker(mainCamera.Camera, mapRepresentation.GameGrid);
			// Attack selection reuses the "Selected tile (movement)" prefab name, the same one
			// movement uses.
			var selectedTileVisualization = new SelectedTileVisualization(visualEntityRegistry, mousePositionTracker, new CellVisualization(mapRepresentation, new PrefabFactory("Selected tile (movement)")));
			// Parts are passed in this order: outline, available targets, selected tile.
			return new AttackRangeVisualization(mapRepresentation, targetEvaluator, new IAttackRangeVisualizationPart[] { outlineVisualizer, agentRangeVisualizer, selectedTileVisualization });
		}

		private AreaOfEffectVisualization CreateAreaOfEffectVisualization(IVisualEntityRegistry visualEntityRegistry, ISkillCameraController cameraController, IMapRepresentation mapRepresentation, IAoESkillSelectionVisualizationPart areaOfEffectAnchorVisualization, IAgentPropertyQuery agentPropertyQuery)
		{
			var targetEvaluator = new TargetEvaluator(visualEntityRegistry);
			// Uses a separate "(Area of Effect)" prefab for available targets, unlike attack
			// range.
			var agentRangeVisualizer = new AvailableTargetVisualizer(new CellVisualization(mapRepresentation, new PrefabFactory("Available Target Visualization (Area of Effect)")), agentPropertyQuery);
			var areaOfEffectVisualizer = new AreaOfEffectVisualizer(new CellVisualization(mapRepresentation, new PrefabFactory("Area of Effect")));
			// Blend color, shader and duration come from base configuration. The color is
			// converted with ToUnity.
			var agentVisualization = new AreaOfEffectAgentVisualization(Context.BaseConfiguration.AgentAoEBlendColor.ToUnity(), Context.BaseConfiguration.AgentAoEBlendShader, Context.BaseConfiguration.AgentAoEBlendDuration);
			var outlineVisualizer = OutlineVisualizer.Create(@"GridVisualization\OutlineMarkers_2_0\AttackRangeOutline\OutlineMarker", mapRepresentation.GameGrid);
			// The anchor visualization built by the caller is included as one of the five parts.
			return new AreaOfEffectVisualization(mapRepresentation, cameraController, targetEvaluator, new IAoESkillSelectionVisualizationPart[] { agentRangeVisualizer, areaOfEffectVisualizer, outlineVisualizer, areaOfEffectAnchorVisualization, agentVisualization });
		}

		private ISpawnVisualization CreateSpawnVisualization(IMapRepresentation mapRepresentation, ICameraController mainCamera, IVisualEntityRegistry visualEntityRegistry)
		{
			var availableCellVisualizer = new AvailableCellsVisualizer(new CellVisualization(mapRepresentation, new PrefabFactory("Available Target Visualization")), "GUI\\Prefabs\\GridWalkRange_idle_UI_Prefab");
			var mousePositionTracker = Context.UiFactory.GetMousePositionTracker(mainCamera.Camera, mapRepresentation.GameGrid);
			// Uses the "Selected tile (spawn)" prefab, and here the selected tile comes before the
			// available cells in the parts array.
			var selectedTileVisualization = new SelectedTileVisualization(visualEntityRegistry, mousePositionTracker, new CellVisualization(mapRepresentation, new PrefabFactory("Selected tile (spawn)")));
			return new SpawnVisualization(mapRepresentation, new ISpawnRangeVisualizationPart[] { selectedTileVisualization, availableCellVisualizer });
		}
		
		private VisualEntityFactory CreateVisualAgentFactory(TimelineFactory timelineFactory)
		{
			// Reads CombatUserInterface at call time, which is why Execute creates the combat UI
			// first.
			return new VisualEntityFactory(Context.ComponentManager, Context.Result, Context.BaseConfiguration, timelineFactory, new AgentPrefabInstantiator(UnityResources.Instance), Context.UiManager.CombatUserInterface);
		}

		private GridPickerLogic CreateGridPicker(IScene scene, ICameraController mainCamera, IInputMapping inputMapping)
		{
			// Converts screen positions to cells using both the main scene camera and the NGUI
			// camera.
			var screenPositionToCellHandler = new GridPickerConnector(mainCamera.Camera.Camera, Context.UiFactory.NGUICamera);
			var result = new GridPickerLogic(scene, inputMapping, screenPositionToCellHandler, GameworldBootstrapper.MapRepresentation);
			return result;
		}
        
		private ICameraController CreateCamera(IInputMapping inputMapping, out FollowTargetModule cameraFollowModule, out MoveToTargetModule cameraMoveToModule, out CameraInputModule cameraInputModule, out BorderScrollingModule areaOfEffectBorderScrollingModule, out CameraSnappingInputModule cameraSnappingInputModule)
		{
			// The camera ground mesh is made by the ground mesh utility with arguments 100f and
			// "Camera Plane", plus a separate 1e-3F argument.
			var cameraGround = new CameraGroundMesh(new GroundMeshUtility(100f, "Camera Plane"), 1e-3F);
			var cameraControllerFactory = new PrefabCameraControllerFactory(Context.BaseConfiguration, Context.ComponentManager, cameraGround);
			var cameraFactory = new CameraControllerFactory(cameraControllerFactory);
			var mainCamera = cameraFactory.Create();
			// Move-to and follow each get their own ModuleLock instance.
			cameraMoveToModule = new MoveToTargetModule(mainCamera.Camera, new AnimationManager(), new ModuleLock());
			cameraFollowModule = new FollowTargetModule(mainCamera.Camera, new ModuleLock(), 0.075f);
			cameraSnappingInputModule = new CameraSnappingInputModule(mainCamera.Camera, inputMapping, Context.BaseConfiguration.CameraSnapAngles);
			var cameraRotationInputModule = new CameraRotationInputModule(mainCamera.Camera, inputMapping);
			var cameraZoomInputModule = new CameraZoomInputModule(mainCamera.Camera, inputMapping, Context.BaseConfiguration.ZoomSensitivity);
			var dragController = new DragController(new DefaultCameraPlaneProjection(mainCamera.Camera));
			// Camera drag is bound to the input mapping before the movement module that uses this
			// drag controller is created.
			dragController.RegisterCameraDrag(inputMapping);
			var cameraMovementInputModule = new CameraMovementInputModule(mainCamera.Camera, inputMapping, dragController, Context.BaseConfiguration.KeyboardSensitivity, Context.TutorialSystem);
			// Player border scrolling uses configured sensitivity, border size and delay and a
			// full-screen window utility.
			var borderScrollingModule = new BorderScrollingModule(mainCamera.Camera, new FullScreenWindowUtility(), Context.BaseConfiguration.BorderScrollingSensitivity, Context.BaseConfiguration.BorderScrollingBorderSize, Context.BaseConfiguration.BorderScrollingDelay);
			// The area-of-effect scroller uses fixed values 5f, 10f and 0f and a default window
			// utility. It starts disabled and is handed out through the out parameter.
			areaOfEffectBorderScrollingModule = new BorderScrollingModule(mainCamera.Camera, new DefaultWindowUtility(), 5f, 10f, 0f)
			                                    	{
			                                    		Enabled = false
			                                    	};
			// Snapping, rotation, movement and zoom are grouped under one input module with the
			// configured input timeout.
			cameraInputModule = new CameraInputModule(Context.BaseConfiguration.InputCameraTimeout, cameraSnappingInputModule, cameraRotationInputModule, cameraMovementInputModule, cameraZoomInputModule);
			mainCamera.AddModule(cameraInputModule);
			mainCamera.AddModule(areaOfEffectBorderScrollingModule);
			// Player border scrolling is added only when the platform is neither iPhone nor
			// Android, so mobile builds lack it.
			if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer && UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android) mainCamera.AddModule(borderScrollingModule);
			// Move-to and follow are added last, after the input and scrolling modules.
			mainCamera.AddModule(cameraMoveToModule);
			mainCamera.AddModule(cameraFollowModule);
			return mainCamera;
		}

		/// <summary>
		/// Shortcut to the bootstrapper held by the shared context.
		/// </summary>
		private IGameworldBootstrapper GameworldBootstrapper { get { return Context.GameworldBootstrapper; } }

		/// <summary>
		/// The fields below hold constructor arguments unchanged for use by Execute and its
		/// helpers.
		/// </summary>
		private readonly IPresentationData mPresentationData;
		private readonly IClientPlayerInfoCollection mPlayerInfos;
		private readonly string mLevelName;
		private readonly ITutorialSystem mTutorialSystem;
		private readonly RENSAREN.ServerClientCommons.Interfaces.Metagameplay.MatchType mMatchType;
		private readonly IMatchSpecificData mMatchSpecificData;
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunication;
		private readonly IStaticData mStaticData;
		private readonly IMetaGameplayInstance mMetaGameplayInstance;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly IMissionEndTransitionController mMissionEndTransitionController;
		private readonly IServiceFactory mServiceFactory;
	}
}
