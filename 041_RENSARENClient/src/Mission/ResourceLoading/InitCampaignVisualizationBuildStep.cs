using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Audio;
using RENSAREN.Client.Dialogue;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Utilities;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Debugging;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.ResourceLoading;
using Scene = RENSAREN.Client.Visualization.Campaign.Scene;
using VisualEntityFactory = RENSAREN.Client.Visualization.Campaign.VisualEntityFactory;
using VisualEntityRegistry = RENSAREN.Client.Visualization.Campaign.VisualEntityRegistry;
using VisualizationItemFactory = RENSAREN.Client.Visualization.Campaign.VisualizationItemFactory;
using VisualizationManager = RENSAREN.Client.Visualization.Campaign.VisualizationManager;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	/// <summary>
	/// Builds the visual and interaction half of a campaign mission on its gameworld: the visual
	/// entity registry, the interaction services (selection, commands, camera), the scene with its
	/// view model, the detection and audio managers, the dialogue's client functions and the
	/// screens, then the visualization manager, which becomes the gameworld's presentation system.
	/// It runs after the mission and its screen manager are made, and finishes once the mission's
	/// screen has loaded.
	/// </summary>
	public class InitCampaignVisualizationBuildStep : Mission.AMissionBuildStep
	{
		public InitCampaignVisualizationBuildStep(Mission.MissionBuilderContext context) : base(context)
		{
		}

		public override void Execute()
		{
			Logger.Default.Info(string.Format("{0}.{1}(): ", nameof(InitCampaignVisualizationBuildStep), nameof(Execute)));
			IGameworldInstance gameworld = Context.GameworldController.Gameworld;
			IMissionInstance mission = Context.Result;
			VisualizationBuilderContext visualizationContext = Context.VisualizationBuilderContext;
			bool isWorldMap = Context.Level.IsWorldMap;
			int playerId = Context.GameworldCommunicationTarget.PlayerID;
			var entitySystem = gameworld.MetaSystemsContext.EntitySystem;

			var registry = new VisualEntityRegistry();
			var activeTeam = new ActiveTeam(playerId, entitySystem, isWorldMap ? ActiveTeamType.Faction : ActiveTeamType.Battle);
			var interactionServices = new InteractionServicesFactory(Context.StaticData).CreateInteractionServices(mission, gameworld,
				visualizationContext.InputManager, visualizationContext.InputController, playerId, activeTeam, Context.UpdateDispatcher,
				isWorldMap, registry, visualizationContext.OverGuiCheck);
			mission.InteractionServices = interactionServices;

			var visualNodeManager = new VisualNodeManager(gameworld.MetaSystemsContext.NodeGraphSystem);
			// The level scene's objects by their ids; a new level starts with none of them switched off.
			var identifiableGameObjectRegistry = IdentifiableGameObjectRegistry.CreateFromCurrentScene(new string[0]);
			var scene = new SceneFactory(Context.UpdateDispatcher, visualizationContext.ProfileUIViewModel, visualNodeManager, Context.SavegameManager,
				Context.MultiplayerManager, mission, interactionServices, activeTeam, identifiableGameObjectRegistry).CreateScene();
			var teamInfo = gameworld.EnvironmentEntity.GetComponent<TeamInfoComponent>();
			interactionServices.VisualDetetectionSystem = new VisualDetectionSystem(scene, entitySystem, registry, new LineOfSightVisualization(gameworld),
				mission.FieldOfViewVisualizations, teamInfo, Context.Level.WholeMapVisible);
			var audioManager = new BattleAudioManager(visualizationContext.AudioEngine, interactionServices.Selection.ActiveEntity,
				interactionServices.Selection.IsBusy, gameworld, teamInfo, registry);
			gameworld.AddEventInterest(audioManager);
			mission.AudioManager = audioManager;

			// Disposed with the mission, last-in first-out: the screens, the dialogue's client
			// functions, the audio manager, then the scene with the registry.
			mission.AddDisposableResource(scene);
			mission.AddDisposableResource(audioManager);
			mission.AddDisposableResource(new DialogueLuaClientFunctions(gameworld, registry, Context.MultiplayerManager));
			mission.AddDisposableResource(Context.MissionUiManager);
			Context.MissionUiManager.InitMissionUserInterface(scene, Context.Level, visualNodeManager, gameworld,
				() => OnMissionUserInterfaceLoaded(scene, gameworld), audioManager);
		}

		/// <summary>
		/// The visualization manager takes the inventory UI of the loaded screens; from here on it
		/// receives what the gameworld records, and it plays once the mission is ready.
		/// </summary>
		private void OnMissionUserInterfaceLoaded(Scene scene, IGameworldInstance gameworld)
		{
			IMissionInstance mission = Context.Result;
			var visualizationManager = new VisualizationManager(new VisualEntityFactory(scene, gameworld, new LocalResourceLoader()),
				Context.VisualizationBuilderContext.InputManager, Context.MissionUiManager.InventoryUiManager, gameworld, scene);
			mission.VisualizationManager = visualizationManager;
			scene.Selection.VisualizationManager = visualizationManager;
			gameworld.VisualizationItemFactory = new VisualizationItemFactory(gameworld, scene, visualizationManager, mission.AudioManager,
				Context.MissionUiManager.PaperdollManager, Context.MultiplayerManager, Context.UpdateDispatcher,
				Context.VisualizationBuilderContext.SystemUIViewModel.GenericLoadingScreenViewModel);
			gameworld.AddGameworldFeedbackSystem(visualizationManager);
			gameworld.AddEventInterest(visualizationManager);
			Context.UpdateDispatcher.Register(visualizationManager);
			mission.AddDisposableResource(new DisposableAction(() => Context.UpdateDispatcher.Unregister(visualizationManager)));
			OnFinishedCallback();
		}
	}
}
