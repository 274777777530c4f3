/*
 * Builds the campaign Scene for a mission from injected services. The constructor only stores
 * dependencies. CreateScene assembles a world-map or battle mission view model and a composite
 * status observer collection, then hands both to the Scene together with the grid, the registries
 * and a new visualization observer. One own-team id list is shared by the view models and the
 * scene.
 */
using System.Collections.Generic;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using RENSAREN.Client.Gameplay;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.UnityCommons.Visualization.GameCamera;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.UnityCommons.Input;
using UnityEngine;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.Client.Savegames;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Client.Visualization.Picker.MetaGameplay;
using RENSAREN.Client.Visualization.Storyboards;
using Scene = RENSAREN.Client.Visualization.Campaign.Scene;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.UserInterface.ViewModels.WorldMapUI;

namespace RENSAREN.Client.Mission.ResourceLoading
{
	public class SceneFactory
	{
		private readonly IMultiplayerManager mMultiplayerManager;

		private readonly IMissionInstance mMissionInstance;
		private readonly IInteractionServices mInteractionServices;
		private readonly IActiveTeam mActiveTeam;
		private readonly IdentifiableGameObjectRegistry mIdentifiableGameObjectRegistry;

		private readonly IProfileUIViewModel mProfileViewModel;
		private readonly ISavegameManager mSavegameManager;
		private readonly IUpdateDispatcher mUpdateDispatcher;
		private readonly IVisualNodeManager mVisualNodeManager;

		/// <summary>
		/// Only stores the dependencies; nothing is checked or created until CreateScene runs.
		/// </summary>
		public SceneFactory(IUpdateDispatcher updateDispatcher, IProfileUIViewModel profileViewModel,
		                    IVisualNodeManager visualNodeManager, ISavegameManager savegameManager,
		                    IMultiplayerManager multiplayerManager, IMissionInstance missionInstance,
		                    IInteractionServices interactionServices, IActiveTeam activeTeam, IdentifiableGameObjectRegistry identifiableGameObjectRegistry)
		{
			mVisualNodeManager = visualNodeManager;
			mSavegameManager = savegameManager;
			mUpdateDispatcher = updateDispatcher;
			mProfileViewModel = profileViewModel;
			mMultiplayerManager = multiplayerManager;
			mMissionInstance = missionInstance;
			mInteractionServices = interactionServices;
			mActiveTeam = activeTeam;
			mIdentifiableGameObjectRegistry = identifiableGameObjectRegistry;
		}

		public Scene CreateScene()
		{
			IGameworldInstance gameworld = mMissionInstance.GameworldInstance;
			// A list holding only team id 0. This same instance is passed to the view-model
			// factory and to the Scene.
			var ownTeamId = new List<int> {0};

			IMissionViewModel missionViewModel = CreateMissionViewModel(gameworld.MetaSystemsContext, mInteractionServices,
			                                                            mMissionInstance, mActiveTeam, ownTeamId,
			                                                            mMissionInstance.Level.IsWorldMap);
			// A composite of a fresh gameworld status collection and the mission view model's
			// campaign view model. The scene receives this composite rather than the campaign view
			// model alone.
			var campViewModel = new CompositeGameworldStatusValueObserverCollection();
			campViewModel.Add(new GameworldStatusValueObserverCollection(new GameworldStatusValueObserverCollector()));
			campViewModel.Add(missionViewModel.CampaignViewModel);

			// The visual entity registry is read from the interaction services, which are also
			// passed whole. A new VisualizationObserver is created for each scene.
			return new Scene(gameworld.MetaSystemsContext.EntitySystem, mInteractionServices.VisualEntityRegistry,
			                 mInteractionServices,
			                 campViewModel,
			                 gameworld.RuntimeGrid,
			                 mVisualNodeManager, ownTeamId, mIdentifiableGameObjectRegistry, new VisualizationObserver(), missionViewModel);
		}
		
		/// <summary>
		/// Both branches use the campaign view model and character view model factory from one
		/// BattleViewModelsFactory, even on the world map. The world-map variant adds the pointer
		/// tracker, the multiplayer manager, the rebel support system fetched from the meta systems
		/// context, and the gameworld. The battle variant instead adds an objectives view model
		/// built from the environment entity with a local resource loader.
		/// </summary>
		private IMissionViewModel CreateMissionViewModel(MetaSystemsContext metaSystemsContext, IInteractionServices interactionServices,
		                                                 IMissionInstance missionInstance, IActiveTeam activeTeam,
		                                                 IEnumerable<int> ownTeamId, bool isWorldMap)
		{
			var battleViewModelsFactory = new BattleViewModelsFactory(metaSystemsContext, interactionServices,
				missionInstance, mProfileViewModel, ownTeamId, mSavegameManager, mMultiplayerManager);
			ICampaignViewModel campaignViewModel = battleViewModelsFactory.CreateCampaignViewModel();
			ICharacterViewModelFactory characterViewModelFactory = battleViewModelsFactory.CreateCharacterViewModelFactory();
			if (isWorldMap)
			{
				// Returns here, so no objectives view model is created on the world map.
				return new WorldMapViewModel(mUpdateDispatcher, activeTeam, interactionServices.Selection, interactionServices.VisualEntityRegistry,
				                             interactionServices.PointerTracker, campaignViewModel, characterViewModelFactory,
				                             mMultiplayerManager,
					                         metaSystemsContext.Get<Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.RebelSupport.IRebelSupportSystem>(),
					                         missionInstance.GameworldInstance);
			}

			var battleObjectivesViewModel = new BattleObjectivesViewModel(missionInstance.GameworldInstance.EnvironmentEntity, new LocalResourceLoader());
			return new BattleViewModel(mUpdateDispatcher, activeTeam, interactionServices.Selection, interactionServices.VisualEntityRegistry,
			                           campaignViewModel, characterViewModelFactory, battleObjectivesViewModel, missionInstance.GameworldInstance);
		}
	}
}
