/*
 * Creates the campaign client's user interface. Each screen method loads a named Unity scene
 * additively through LoadUserInterfaceScene, and once loading completes it builds the matching
 * scene object on that scene and resolves the returned promise with it. The constructor stores the
 * shared services that every screen needs. The campaign layer arrives later through
 * CampaignLayerCreated and is read by the demo menu and world map builders, so that call must come
 * before those screens finish loading. Inventory and Unity UI managers are built directly, while
 * the paperdoll manager resolves only after its scene manager has loaded all paperdoll scenes.
 */
using System;
using Dalvevio.Audio;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.UIController.BattleUI;
using RENSAREN.Client.UIController.DemoUI;
using RENSAREN.Client.UIController.Inventory;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UIController.WorldMapUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Paperdolls;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine.SceneManagement;
using Scene = UnityEngine.SceneManagement.Scene;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client
{
    /// <summary>
    /// Builds the campaign game's screens. Each screen lives in a Unity scene of its own, named
    /// after its generated view (SystemUIView reads the scene SystemUI): the scene is loaded
    /// additively and the screen is built on it once it is in place, which resolves the promise.
    /// (The online client's screens come from RENSAREN.Client.UserInterface.UserInterfaceElementFactory.)
    /// </summary>
    public class CampaignUserInterfaceElementFactory : IUserInterfaceElementFactory
    {
        /// <summary>
        /// Each name must match a scene in the build exactly, because LoadUserInterfaceScene both
        /// loads the scene and then looks it up by this same string.
        /// </summary>
        private const string SystemUISceneName = "SystemUI";
        private const string MainMenuUISceneName = "MainMenuUI";
        private const string DemoMenuUISceneName = "DemoMenuUI";
        private const string CombatUISceneName = "CombatUI";
        private const string WorldMapUISceneName = "WorldMapUI";
        private const string PaperdollSceneName = "Paperdoll";

        /// <summary>
        /// At most two inventories show a paperdoll at once: the looter's and the looted one's.
        /// </summary>
        private const int PaperdollSceneCount = 2;

        /// <summary>
        /// These services are fixed at construction and handed on to the screens; none of them is
        /// reassigned afterwards.
        /// </summary>
        private readonly IRuntimePlatform mRuntimePlatform;
        private readonly IPlatform mPlatform;
        private readonly IInputController mInputController;
        private readonly IInputManager mInputManager;
        private readonly ISystemUIViewModel mSystemUIViewModel;
        private readonly IAudioEngine mAudioEngine;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IOverGuiCheck mOverGuiCheck;

        /// <summary>
        /// This is null until CampaignLayerCreated runs. The demo menu and world map lambdas read
        /// it when their scene finishes loading, not when the screen is requested.
        /// </summary>
        private ICampaignLayer mCampaignLayer;

        public CampaignUserInterfaceElementFactory(IRuntimePlatform runtimePlatform, IPlatform platform, IInputController inputController,
            IInputManager inputManager, ISystemUIViewModel systemUIViewModel, IAudioEngine audioEngine, BaseConfiguration baseConfiguration,
            IOverGuiCheck overGuiCheck)
        {
            mRuntimePlatform = runtimePlatform;
            mPlatform = platform;
            mInputController = inputController;
            mInputManager = inputManager;
            mSystemUIViewModel = systemUIViewModel;
            mAudioEngine = audioEngine;
            mBaseConfiguration = baseConfiguration;
            mOverGuiCheck = overGuiCheck;
        }

        public IPromise<IUserInterfaceScene> CreateSystemUserInterface()
        {
            return LoadUserInterfaceScene(SystemUISceneName,
                scene => new SystemUIScene(scene, mSystemUIViewModel, mInputManager, mPlatform, mAudioEngine));
        }

        /// <summary>
        /// In demo mode the menu is the demo menu, whose buttons the configuration lists.
        /// </summary>
        public IPromise<IUserInterfaceScene> CreateMainMenuInterface(IMainMenuViewModel mainMenuViewModel, IMainMenuManager mainMenuManager)
        {
            // The demo flag is read on every call, so the choice follows the configuration as it
            // stands when the menu is requested.
            if (mBaseConfiguration.DemoMode.IsEnabled)
            {
                return LoadUserInterfaceScene(DemoMenuUISceneName,
                    scene => new DemoMenuUIScene(scene, mainMenuManager, mInputManager, mInputController, mBaseConfiguration, mCampaignLayer));
            }
            return LoadUserInterfaceScene(MainMenuUISceneName,
                scene => new MainMenuUIScene(scene, mainMenuViewModel, mainMenuManager, mRuntimePlatform, mPlatform, mInputManager,
                    mInputController, mBaseConfiguration, mSystemUIViewModel.SettingsViewModel, mSystemUIViewModel));
        }

        public IPromise<IUserInterfaceScene> CreateBattleUserInterface(IBattleViewModel battleViewModel,
            IUnityCameraController cameraController, IGameworldInstance gameworldInstance,
            IFloatingTextManager floatingTextManager, IInventoryUiManager inventoryManager,
            IVisualEntityRegistry visualEntityRegistry, IBattleAudioManager audioManager,
            IInteractionServices sceneInteractionServices, IPaperdollManager paperdollManager,
            IStaticData staticData, ICampaignLayer campaignLayer)
        {
            // Unlike the world map, the battle screen takes its campaign layer as an argument
            // rather than from mCampaignLayer. It reads the success chance from the static game
            // data only once the scene has loaded.
            return LoadUserInterfaceScene(CombatUISceneName,
                scene => new BattleUIScene(battleViewModel, cameraController, scene, staticData.GameData.ChanceForSuccess, mInputController,
                    mInputManager, campaignLayer.MultiplayerManager, mPlatform, gameworldInstance, floatingTextManager, inventoryManager,
                    visualEntityRegistry, audioManager, sceneInteractionServices, paperdollManager, mBaseConfiguration,
                    mSystemUIViewModel.SettingsViewModel, mOverGuiCheck, campaignLayer, mRuntimePlatform.CoroutineService));
        }

        /// <summary>
        /// The world map reaches the campaign through the layer given to CampaignLayerCreated.
        /// </summary>
        public IPromise<IUserInterfaceScene> CreateWorldMapUserInterface(IWorldMapViewModel worldMapViewModel,
            IInteractionServices interactionServices, IVisualNodeManager visualNodeManager, IGameworldInstance gameworldInstance,
            IInventoryUiManager inventoryManager, IBattleAudioManager audioManager, IPaperdollManager paperdollManager)
        {
            // mCampaignLayer.MultiplayerManager is dereferenced inside the callback, so
            // CampaignLayerCreated must already have been called by the time this scene finishes
            // loading.
            return LoadUserInterfaceScene(WorldMapUISceneName,
                scene => new WorldMapUIScene(worldMapViewModel, interactionServices, scene, visualNodeManager, gameworldInstance,
                    inventoryManager, mInputManager, mCampaignLayer.MultiplayerManager, mPlatform, mAudioEngine, audioManager,
                    paperdollManager, mBaseConfiguration, mSystemUIViewModel.SettingsViewModel, mCampaignLayer));
        }

        /// <summary>
        /// Returns the layer last stored by CampaignLayerCreated, or null before that call.
        /// </summary>
        public ICampaignLayer CampaignLayer()
        {
            return mCampaignLayer;
        }

        /// <summary>
        /// A later call replaces the stored layer, but screens already built keep the reference
        /// they were given at construction.
        /// </summary>
        public void CampaignLayerCreated(ICampaignLayer campaignLayer)
        {
            mCampaignLayer = campaignLayer;
        }

        /// <summary>
        /// Each inventory manager draws on a UI manager of its own, which the scene built on it
        /// initializes and disposes.
        /// </summary>
        public IInventoryUiManager CreateInventoryManager(IInventorySystem inventorySystem, IInputController inputController,
            IMissionViewModel sceneMissionViewModel, IGameworldInstance gameworldInstance)
        {
            // The UI manager comes from CreateUnityUiManager, so changing that method changes the
            // UI manager of every inventory manager built here.
            return new InventoryUiManager(CreateUnityUiManager(), inventorySystem, inputController, sceneMissionViewModel, gameworldInstance);
        }

        public IUnityUIManager CreateUnityUiManager()
        {
            // Returns a new instance on each call; nothing in this class keeps or disposes it.
            return new PrivivioUIManager();
        }

        /// <summary>
        /// Resolves once every paperdoll scene is loaded.
        /// </summary>
        public IPromise<IPaperdollManager> CreatePaperdollManager()
        {
            // The promise is returned before any loading ends and is set only inside the Then
            // callback of Init, so it stays unresolved until Init resolves.
            var promise = new Promise<IPaperdollManager>();
            // Passes the scene name and PaperdollSceneCount, which is two, together with the
            // runtime platform's coroutine service.
            var sceneManager = new PaperdollSceneManager(mRuntimePlatform.CoroutineService, PaperdollSceneName, PaperdollSceneCount);
            sceneManager.Init().Then(p => promise.Set(new PaperdollManager(sceneManager)));
            return promise;
        }

        private static IPromise<IUserInterfaceScene> LoadUserInterfaceScene(string sceneName, Func<Scene, IUserInterfaceScene> createScene)
        {
            // Logs each request in a form such as
            // CampaignUserInterfaceElementFactory.LoadUserInterfaceScene(): CombatUI.
            Logger.Default.Info(string.Format("{0}.{1}(): {2}", nameof(CampaignUserInterfaceElementFactory), nameof(LoadUserInterfaceScene), sceneName));
            var promise = new Promise<IUserInterfaceScene>();
            // Additive mode keeps scenes that are already loaded, such as SystemUI, open beside
            // the new one. The completed handler fetches the loaded scene by name and only then
            // runs createScene, so the screen object exists only after loading has finished.
            SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive).completed +=
                operation => promise.Set(createScene(SceneManager.GetSceneByName(sceneName)));
            return promise;
        }
    }
}
