/*
 * Drives the main menu and the move from it into a campaign, in single player and multiplayer.
 * LoadMainMenu builds the UI, registers two network message handlers and runs a chain of setup
 * steps. Starting or loading a campaign seeds and instantiates the campaign layer, then starts or
 * loads the game. On success it disposes this manager, which unregisters the handlers and tears
 * down the menu UI. In multiplayer the host serializes the campaign parameters, including a fresh
 * seed, with protobuf, and each receiving peer starts from that same data.
 * LoadMainMenuFromCampaign goes the other way.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Dalvevio.Audio;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using ProtoBuf;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.UIController.MenuUI;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.PrivivioUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Utilities;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine;
using ILogger = RENSAREN.Core.Compatibility.Logging.ILogger;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client
{
    public class MainMenuManager : IMainMenuManager, IDisposable
    {
        /// <summary>
        /// Payload of the new-campaign message; protobuf serializes every public field under an
        /// implicitly assigned number, so sender and receiver need this exact field set.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        class StartCampaignData
        {
            public int Difficulty;
            public bool SkipTutorial;
            public int[] MercenaryIds;
            public int[] PlayerIds;
            public SeedPackage Seed;
        }

        /// <summary>
        /// Payload of the load-savegame message: the savegame name and raw bytes travel with the
        /// player assignment and the seed.
        /// </summary>
        [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
        struct LoadSavegameData
        {
            public string Name;
            public byte[] Bytes;
            public int[] MercenaryIds;
            public int[] PlayerIds;
            public SeedPackage Seed;
        }

        private readonly IInputController mInputController;
        private readonly IInputManager mInputManager;
        private readonly IMainMenuViewModel mMainMenuViewModel;
        private readonly ISavegameManager mSavegameManager;
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly ISceneLoader mSceneLoader;
        private readonly IGenericLoadingScreenViewModel mGenericLoadingScreenViewModel;
        private readonly IUserInterfaceElementFactory mUIFactory;
        private IUserInterfaceScene mUserInterfaceScene;
        private readonly IPlatform mPlatform;
        private ISystemLayer mSystemLayer;

        public MainMenuManager(IMainMenuViewModel mainMenuViewModel, IInputController inputController, IInputManager inputManager,
            IUserInterfaceElementFactory uiFactory, ISceneLoader sceneLoader,
            IGenericLoadingScreenViewModel genericLoadingScreenViewModel, IMultiplayerManager multiplayerManager,
            ISavegameManager savegameManager, BaseConfiguration baseConfiguration, IPlatform platform, ISystemLayer systemLayer)
        {
            mSystemLayer = systemLayer;
            mMainMenuViewModel = mainMenuViewModel;
            mInputController = inputController;
            mInputManager = inputManager;
            mUIFactory = uiFactory;
            mSceneLoader = sceneLoader;
            mGenericLoadingScreenViewModel = genericLoadingScreenViewModel;
            MultiplayerManager = multiplayerManager;
            mSavegameManager = savegameManager;
            mBaseConfiguration = baseConfiguration;
            mPlatform = platform;
        }

        public IMultiplayerManager MultiplayerManager { get; }

        /// <summary>
        /// Must be assigned before any campaign is started, loaded or left, because every such path
        /// dereferences it.
        /// </summary>
        public ICampaignLayer CampaignLayer { get; set; }

        public IUnityUIManager UIManager { get; private set; }

        /// <summary>
        /// The returned promise resolves only after the whole setup chain has run. The handlers
        /// registered here stay active until Dispose.
        /// </summary>
        public IPromise<Nothing> LoadMainMenu(Action mainMenuLoadedAction = null)
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "LoadMainMenu"));
            Promise<Nothing> outerPromise = new Promise<Nothing>();

            UIManager = mUIFactory.CreateUnityUiManager();
            MultiplayerManager.RegisterHandler((short) MessagesID.StartNewCampaign, OnStartNewCampaign);
            MultiplayerManager.RegisterHandler((short) MessagesID.LoadSavegame, OnStartExistingCampaign);

            // The scene is stored before CheckForMultiplayerRequest runs, so a pending request can
            // be passed to it; the UI manager is initialised before input maps change and the
            // loading screen hides.
            mUIFactory.CreateMainMenuInterface(mMainMenuViewModel, this)
                .Then(p => mUserInterfaceScene = p.Value)
                .Then(p => UIManager.Init())
                .Then(p => OnMainMenuLoaded())
                .Then(p => mGenericLoadingScreenViewModel.Hide())
                .Then(p => mainMenuLoadedAction?.Invoke())
                .Then(p => CheckForMultiplayerRequest())
                .Then(p =>
                {
                    // Resolved before an automated quick start begins, so callers are not held up
                    // by it.
                    outerPromise.Set(new Nothing());
                    if (mBaseConfiguration.AutoTest)
                    {
                        QuickStart();
                    }
                });

            return outerPromise;
        }

        private void QuickStart()
        {
            // Wait for one frame so that all UIScenes get created before closing the main menu
            RuntimePlatforms.CampaignRuntimePlatform.Instance.CoroutineService.StartCoroutine(StartDelayed());
        }

        /// <summary>
        /// Waits one frame, then starts at difficulty 1 with two fixed mercenaries, without
        /// skipping the tutorial.
        /// </summary>
        private IEnumerator StartDelayed()
        {
            yield return null;
            StartNewCampaign(1, new[] { GameLogicIDs.TemplateIdentifiers.DrQ, GameLogicIDs.TemplateIdentifiers.Ivan }, false);
        }

        /// <summary>
        /// Starts a local campaign: every mercenary gets player id 0 (two mercenaries give {0, 0}),
        /// the character selection loop stops, and a fresh seed is passed to DoStartNewCampaign.
        /// </summary>
        public void StartNewCampaign(int difficulty, int[] mercenaryIds, bool skipTutorial, Action customStartCallback = null)
        {
            Logger.Default.Info(string.Format("{0}.{1}({2}): ", "MainMenuManager", "StartNewCampaign", string.Join(", ", mercenaryIds.Select(GameLogicIDs.GetShortPropertyName).ToArray())));
            var playerIds = new int[mercenaryIds.Length];
            for (int i = 0; i < playerIds.Length; i++)
            {
                playerIds[i] = 0;
            }

            var audioEngine = new AudioEngine();
            audioEngine?.Trigger(AudioParameters.stop_charselection_loop);

            if (skipTutorial)
            {
                audioEngine?.Push(AudioParameters.global, AudioParameters.GlobalState.worldmap);
            }

            var seed = GenerateNewSeed();
            DoStartNewCampaign(difficulty, mercenaryIds, playerIds, skipTutorial, seed, customStartCallback);
        }

        /// <summary>
        /// The loading screen is shown and a new seed set before the layer is instantiated and the
        /// savegame read.
        /// </summary>
        public void LoadCampaign(string savegame)
        {
            Logger.Default.Info(string.Format("{0}.{1}({2}): ", "MainMenuManager", "LoadCampaign", savegame));
            mGenericLoadingScreenViewModel.Show();
            CampaignLayer.SetRandomSeed(GenerateNewSeed());
            LoadCampaign(() => CampaignLayer.LoadCampaign(savegame));
        }

        /// <summary>
        /// Reads the savegame, copies its stream into bytes and sends them to all peers with the
        /// ids and a fresh seed, so every peer loads the same data. A failed read only calls
        /// onSaveGameError.
        /// </summary>
        public void LoadMultiplayerGame(string savegame, int[] mercenaryIds, int[] playerIds, Action onSaveGameError)
        {
            mSavegameManager.Load(savegame).Then(promise =>
            {
                using (Stream metaStream = promise.Value)
                {
                    var data = new LoadSavegameData
                    {
                        Name = savegame,
                        Bytes = StreamUtilities.CopyStreamToByteArray(metaStream),
                        MercenaryIds = mercenaryIds,
                        PlayerIds = playerIds,
                        Seed = GenerateNewSeed()
                    };

                    var memoryStream = new MemoryStream();
                    Serializer.Serialize(memoryStream, data);
                    MultiplayerManager.NetworkTransmitter.SendToAll((short)MessagesID.LoadSavegame, memoryStream.ToArray());
                }
            }).OnError(error => onSaveGameError?.Invoke());
        }

        /// <summary>
        /// Only the host sends; the campaign itself starts in OnStartNewCampaign when the message
        /// arrives.
        /// </summary>
        public void NewMultiplayerGame(int[] mercenaryIds, int[] playerIds, int difficulty, bool skipTutorials)
        {
            Logger.Default.Info(string.Format("{0}.{1}({2}): ", "MainMenuManager", "NewMultiplayerGame", string.Join(", ", mercenaryIds.Select(GameLogicIDs.GetShortPropertyName).ToArray())));
            var data = new StartCampaignData
            {
                Difficulty = difficulty,
                MercenaryIds = mercenaryIds,
                PlayerIds = playerIds,
                SkipTutorial = skipTutorials,
                Seed = GenerateNewSeed()
            };
            if (MultiplayerManager.IsHost)
            {
                MultiplayerManager.SendToAll((short)MessagesID.StartNewCampaign, data);
            }
        }

        /// <summary>
        /// A running campaign is disposed, unused assets are released and multiplayer is reset; the
        /// menu scene loads only once the reset promise resolves. Without a campaign, only the
        /// reset happens.
        /// </summary>
        public void LoadMainMenuFromCampaign(Action mainMenuLoadedAction = null)
        {
            if (CampaignLayer.IsInstantiated)
            {
                mGenericLoadingScreenViewModel.EnableWorldmapLoadingScreen();
                CampaignLayer.Dispose();
                Resources.UnloadUnusedAssets();
                MultiplayerManager.Reset(string.Format("{0}.{1}", "MainMenuManager", "LoadMainMenuFromCampaign")).Then(action =>
                {
                    mSceneLoader.Load("DefaultScene", () => LoadMainMenu(mainMenuLoadedAction));
                });
            }
            else
            {
                MultiplayerManager.Reset("LoadMainMenuFromCampaign but Campaign ist not running");
            }
        }

        /// <summary>
        /// Any scene other than MainMenuUIScene makes this a no-op.
        /// </summary>
        public void CheckForMultiplayerRequest()
        {
            if (MultiplayerManager.HasMultiplayerRequest)
            {
                (mUserInterfaceScene as MainMenuUIScene)?.HandleMultiplayerRequest();
            }
        }

        /// <summary>
        /// Debug mode uses the parameterless generator rather than one seeded from the time
        /// provider. Only its current seeds are returned, for sharing with the campaign layer and
        /// peers.
        /// </summary>
        private SeedPackage GenerateNewSeed()
        {
            var generator = mBaseConfiguration.DebugMode
                ? new XORShiftRandomNumberGenerator()
                : XORShiftRandomNumberGenerator.CreateFromTimeProvider(ATimeProvider.Current);
            return generator.CurrentSeeds;
        }

        private void OnMainMenuLoaded()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "OnMainMenuLoaded"));

            // Workaround: Go to exit menu if the save error notification was open when an event jumped from ingame to menu
            if (mInputManager.IsInputMapActive(InputMaps.PlatformNotification))
            {
                // The notification map is popped and pushed back above the options menu map so
                // that it stays on top; the system layer gets the new handle, since the old one
                // was popped.
                var handle = mInputManager.GetCurrentInputMapObject();
                mInputManager.PopMap(handle);
                mInputManager.ChangeMap(InputMaps.OptionsMenu);
                var newHandle = mInputManager.PushMap(InputMaps.PlatformNotification);
                mSystemLayer.SetCurrentNotificationInputHandle(newHandle);
            }
            else
            {
                mInputManager.ChangeMap(InputMaps.OptionsMenu);
            }
        }

        /// <summary>
        /// Unregistering both handlers keeps later campaign messages from reaching this manager;
        /// nulling the objects makes a repeated Dispose skip them. It also runs when campaign
        /// startup completes.
        /// </summary>
        public virtual void Dispose()
        {
            Logger.Default.Info(string.Format("{0}.{1}()", "MainMenuManager", "Dispose"));

            MultiplayerManager.UnregisterHandler((short)MessagesID.StartNewCampaign);
            MultiplayerManager.UnregisterHandler((short)MessagesID.LoadSavegame);

            if (mUserInterfaceScene != null)
            {
                mUserInterfaceScene.Dispose();
                mUserInterfaceScene = null;
            }
            if (UIManager != null)
            {
                UIManager.Dispose();
                UIManager = null;
            }
        }

        /// <summary>
        /// A custom callback wins; otherwise skipTutorial picks SkipTutorial or the intro scene.
        /// The seed is set before Instantiate. The chain then starts the campaign, disposes this
        /// manager and runs the callback, and any failure goes to OnCampaignStartupFailed.
        /// </summary>
        private void DoStartNewCampaign(int difficulty, int[] mercenaryIds, int[] playerIds, bool skipTutorial,
            SeedPackage seed, Action customStartCallback = null)
        {
            Action campaignCallback = customStartCallback;
            if (campaignCallback == null)
            {
                if (skipTutorial)
                {
                    campaignCallback = SkipTutorial;
                }
                else
                {
                    campaignCallback = LoadIntroScene;
                }
            }

            CampaignLayer.SetRandomSeed(seed);
            CampaignLayer.Instantiate()
                .Then(p => { CampaignLayer.StartNewCampaign(difficulty, mercenaryIds, playerIds); })
                .Then(OnCampaignStartupComplete)
                .Then(p => { campaignCallback.Invoke(); })
                .OnError(e => { OnCampaignStartupFailed(e.Error); });
        }

        private void OnStartNewCampaign(MultiplayerMessage msg)
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "OnStartNewCampaign"));
            // The seed comes from the sender's message, not GenerateNewSeed, so all peers start
            // identically.
            StartCampaignData data = Serializer.Deserialize<StartCampaignData>(new MemoryStream(msg.Data));
            DoStartNewCampaign(data.Difficulty, data.MercenaryIds, data.PlayerIds, data.SkipTutorial, data.Seed);
        }

        /// <summary>
        /// Receiving side of LoadMainMenuFromSavegame sends: the bytes are wrapped in a stream and
        /// the sender's seed is set before loading.
        /// </summary>
        private void OnStartExistingCampaign(MultiplayerMessage msg)
        {
            MemoryStream compareStream = new MemoryStream(msg.Data);
            LoadSavegameData savegameData = Serializer.Deserialize<LoadSavegameData>(compareStream);
            var savegameDataStream = new MemoryStream(savegameData.Bytes);
            CampaignLayer.SetRandomSeed(savegameData.Seed);
            LoadCampaign(() => CampaignLayer.LoadCampaign(savegameData.Name, savegameDataStream, savegameData.MercenaryIds, savegameData.PlayerIds));
        }

        /// <summary>
        /// After the load function resolves, this manager is disposed and the map named in the
        /// result is opened. The error handler sits on the inner chain, covering the load and the
        /// opening of the map.
        /// </summary>
        private void LoadCampaign(Func<IPromise<LoadGameResult>> loadCampaignFunction)
        {
            CampaignLayer.Instantiate()
                .Then(p =>
                {
                    loadCampaignFunction.Invoke()
                        .Then(OnCampaignStartupComplete)
                        .Then(p2 =>
                        {
                            CampaignLayer.OpenLoadedMap(p2.Value.MapToLoad, p2.Value);
                        })
                        .OnError(e => { OnCampaignStartupFailed(e.Error); });
                });
        }

        private void OnCampaignStartupComplete<T>(IPromise<T> promise)
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "OnCampaignStartupComplete"));
            Dispose();
        }

        /// <summary>
        /// Shows the corrupted-savegame notification for new and loaded campaigns alike, then hides
        /// the loading screen and disposes the campaign layer.
        /// </summary>
        private void OnCampaignStartupFailed(Exception exception)
        {
            Logger.Default.Error(string.Format("{0}.{1}(): {2}", "MainMenuManager", "OnCampaignStartupFailed", exception));
            mPlatform.ShowNotification(PlatformError.SavegamesCorrupted);
            mGenericLoadingScreenViewModel.Hide();
            CampaignLayer.Dispose();
        }

        private void LoadIntroScene()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "LoadIntroScene"));
            // The callback runs after the intro scene loads, so it can find that scene's objects.
            mSceneLoader.Load("00-00_Intro", SetStartCampaignCallback);
        }

        private void SetStartCampaignCallback()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "SetStartCampaignCallback"));
            // The scene must contain a CampaignStarter and CampaignLayer must be the concrete
            // CampaignLayer class, or this throws.
            var campaignStarter = UnityEngine.Object.FindObjectOfType<CampaignStarter>();
            campaignStarter.CampaignStarterAction = () => ((RENSAREN.Client.CampaignLayer)CampaignLayer).CheckForStoryBattle("NodeFryingPan");
        }

        /// <summary>
        /// Needs the concrete CampaignLayer type and uses the same node name as the intro path.
        /// </summary>
        private void SkipTutorial()
        {
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuManager", "SkipTutorial"));
            ((RENSAREN.Client.CampaignLayer)CampaignLayer).SkipTutorial("NodeFryingPan");
        }
    }
}
