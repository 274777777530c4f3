/*
 * Drives the main menu as a stack of UI states. The constructor builds one controller per panel
 * from the scene view and view models and wires their callbacks back into this class. SetupStates
 * then wraps each controller in a MainMenuUIState, registers the states and pushes the default
 * menu. Navigation is pushing and popping on mStateMachine, and PopToDefaultState unwinds to the
 * menu. Many controllers toggle the loading overlay and matchmaking through SetLoading and
 * SetMatchmaking. Multiplayer entry, invitations, disconnects and online changes first reset the
 * multiplayer session behind a loading state, then rebuild the stack from the default menu.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.Platform;
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.UIController.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.Mouse;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using RENSAREN.Client.UIController.OptionsUI;
using RENSAREN.Client.Savegames;
using Dalvevio.Audio;
using RENSAREN.Client.Configuration;
using Dalvevio.Core.Compatibility.Promises;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.UIController.MenuUI {
    [IgnoreForCoverage]
    public class MainMenuUIScene : AnControllerListenerUiScene {
        #region fields
        private readonly CharacterSelectionUIController mCharacterSelectionController;
        private readonly MainMenuPanelController mMainMenuPanelController;
        private readonly MainMenuUIView mMainMenuView;
        private readonly MultiplayerPanelController mMultiplayerPanelController;
        private readonly MultiplayerLobbyPanelController mMultiplayerLobbyPanelController;
        private readonly IRuntimePlatform mRuntime;
        private readonly IPlatform mPlatform;
        private readonly SavegamePanelController mSavegamePanelController;
        private readonly IMainMenuViewModel mMainMenuViewModel;
        private readonly IMainMenuManager mMainMenuManager;
        private readonly LoadingPanelController mLoadingPanelController;
        private readonly ProfileDisplayController mProfileDisplayController;
        private readonly MatchmakingPanelController mMatchmakingPanelController;
        private readonly DefaultUiNavigationComponent mDefaultUiNavigationComponent;
        private readonly SettingsUIController mSettingsPanelController;
        private readonly DifficultySelectionUIController mDifficultySelectionUIController;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IntroPanelController mIntroPanelController;
        private readonly CreditsPanelController mCreditsPanelController;

        private MainMenuUIState mStateCharacterSelection;
        private MainMenuUIState mStateDefault;
        private MainMenuUIState mStateLoadGame;
        private UIStateMachine mStateMachine;
        private MainMenuUIState mStateMultiplayer;
        private MainMenuUIState mStateMultiplayerLobby;
        private MainMenuUIState mStateMatchmaking;
        private MainMenuUIState mStateLoading;
        private MainMenuUIState mStateSettings;
        private MainMenuUIState mStateDifficulty;
        private MainMenuUIState mStateIntro;
        private MainMenuUIState mStateCredits;
        private bool mShowLoadingState;
        private ICoroutineService mCoroutineService;
        private readonly ISystemUIViewModel mSystemUiViewModel;

        #endregion fields

        #region constructors

        /// <summary>
        /// Order matters here. Every panel controller is created before SetupStates wraps them in
        /// states. Callbacks that use mStateMachine or the state fields are lambdas or method
        /// groups that read those fields only when invoked, which happens after SetupStates has
        /// run.
        /// </summary>
        public MainMenuUIScene(Scene scene, IMainMenuViewModel mainMenuViewModel, IMainMenuManager mainMenuManager, IRuntimePlatform runtime, IPlatform platform, IInputManager inputManager, IInputController inputController, BaseConfiguration baseConfiguration, ISettingsViewModel settingsViewModel, ISystemUIViewModel systemUiViewModel) : base(mainMenuManager.UIManager, inputManager, inputController, null) {
            
            Logger.Default.Info(string.Format("{0}.{1}(): ", "MainMenuUIScene", "MainMenuUIScene"));
            mSystemUiViewModel = systemUiViewModel;

            mMainMenuViewModel = mainMenuViewModel;
            mMainMenuManager = mainMenuManager;
            mMultiplayerManager = mMainMenuManager.MultiplayerManager;

            mRuntime = runtime;
            mPlatform = platform;
            mInputManager = inputManager;
            mCoroutineService = runtime.CoroutineService;

            mMainMenuView = new MainMenuUIView(scene);
            // Shows the configured version string in the build revision label.
            mMainMenuView.BuildRevision.Text.Text = baseConfiguration.Version;

            // GetComponentInParent also checks the panel itself, so the component may sit on the
            // panel or any ancestor; it is initialized with the input manager here and disposed in
            // Dispose.
            mDefaultUiNavigationComponent = mMainMenuView.MainMenuPanel.gameObject.GetComponentInParent<DefaultUiNavigationComponent>();
            mDefaultUiNavigationComponent.HorizontalInputAxisId = 201;
            mDefaultUiNavigationComponent.VerticalInputAxisId = 200;
            mDefaultUiNavigationComponent.Initialize(mInputManager);

            var loadingScreenViewModel = new GenericLoadingScreenViewModel(platform.Application);
            mLoadingPanelController = new LoadingPanelController(mMainMenuView.LoadingScreen, loadingScreenViewModel);
            mMatchmakingPanelController = new MatchmakingPanelController(mInputManager, mMainMenuView.MatchmakingPanel, mainMenuViewModel.MatchmakingPanel);
	        mProfileDisplayController = new ProfileDisplayController(mMainMenuView.ProfileDisplay, new ProfileDisplayViewModel(platform), inputManager);
		
			// New game plays the intro. Load game opens the savegame panel set to start a campaign
			// from the chosen path, with back returning to the menu. The remaining entries open
			// multiplayer, settings, the profile display and credits.
			mMainMenuPanelController = new MainMenuPanelController(	mMainMenuView.MainMenuPanel,
																	mainMenuViewModel,
																	mRuntime,
																	platform,
																	mInputManager,
                                                                    PlayIntroVideo,
																	GotoLoadGameState(
																		savegameBrief => mMainMenuManager.LoadCampaign(savegameBrief.SavegamePath),
																		GoToMainMenu),
																	GotoMultiplayerState,
																	GoToSettingsState,
																	mProfileDisplayController.Show,
                                                                    PlayCredits);

            // The intro continues into character selection, whose confirm starts a new
            // single-player campaign and whose back returns to the menu past the intro.
            mIntroPanelController = new IntroPanelController(mMainMenuView.GameIntroPanel, mainMenuManager.UIManager, mInputManager, GotoCharacterSelectionState((difficulty, mercenaries, skipTutorial) => mMainMenuManager.StartNewCampaign(difficulty, mercenaries, skipTutorial), GoToMainMenuSkipIntro));
            mCreditsPanelController = new CreditsPanelController(mMainMenuView.Credits, mainMenuManager.UIManager, mInputManager, GoToMainMenu);

            // Character selection starts nothing itself: its continue step opens difficulty
            // selection, and its ConfirmAction is replaced each time GotoCharacterSelectionState
            // runs.
            mCharacterSelectionController = new CharacterSelectionUIController(	mMainMenuView.CharacterSelection,
                                                                                mainMenuViewModel.CharacterSelection,
																				mInputManager,
                GoToDifficultySelection);

			// These select and back actions are only initial values; GotoLoadGameState overwrites
			// both each time a load path opens the panel.
			mSavegamePanelController = new SavegamePanelController(	mainMenuManager.UIManager,
																	mInputManager,
																	mMainMenuView.SavegamePanel,
																	mainMenuViewModel.LoadGameViewModel,
																	"MainMenu.SelectSaveGame",
																	brief => mMainMenuManager.LoadCampaign(brief.SavegamePath),
																	GoToMainMenu);


            // Back pops the difficulty state. Confirm forwards to whatever ConfirmAction character
            // selection currently holds, so one difficulty screen finishes both single-player and
            // hosted multiplayer setups.
            mDifficultySelectionUIController = new DifficultySelectionUIController(mMainMenuView.DifficultySelection, mainMenuViewModel.CharacterSelection, inputManager,
                () => { mStateMachine.PopState("Leave DifficultySelection"); },
                (difficulty, mercs, skipTutorial) => { mCharacterSelectionController.ConfirmAction(difficulty, mercs, skipTutorial); });

            mDifficultySelectionUIController.GameObject.SetActive(false);

			// A new OptionsPanelView is parented where the scene's options panel sat, keeping its
			// local transform values, and the scene's own panel object is destroyed.
			var optionsPanelView = new OptionsPanelView();
			optionsPanelView.gameObject.transform.SetParent(mMainMenuView.OptionsPanel.gameObject.transform.parent, false);
			UnityEngine.Object.Destroy(mMainMenuView.OptionsPanel.gameObject);
			mSettingsPanelController = new SettingsUIController(platform, optionsPanelView, mainMenuManager.UIManager, mInputManager, settingsViewModel, GoToMainMenu);
 
			// Host new game goes through character selection, then initializes the lobby and
			// pushes it. Host from a savegame works the same way through the savegame panel. Join
			// pushes the lobby directly, and leave resets the session behind loading before
			// unwinding to the menu. Back from both host flows calls GotoMultiplayerState, which
			// rebuilds the stack rather than just popping.
			mMultiplayerPanelController = new MultiplayerPanelController(mMainMenuView.MultiplayerPanel, mainMenuViewModel, mInputManager,
                GotoCharacterSelectionState(
                    (difficulty, mercs, skipTutorial) => {
                        mainMenuViewModel.MultiplayerLobbyPanel.InitNewGame(difficulty, mercs, skipTutorial);
                        mStateMachine.PushState(mStateMultiplayerLobby, "Host New Game");
                    }, 
                    GotoMultiplayerState
                    ),

				GotoLoadGameState(
					savegameBrief =>
					{
						mainMenuViewModel.MultiplayerLobbyPanel.InitLoadGame(savegameBrief);
						mStateMachine.PushState(mStateMultiplayerLobby, "Host Existing Game");
					},
					GotoMultiplayerState),

                () => { mStateMachine.PushState(mStateMultiplayerLobby, "Join Game"); },
			    () => {				    
			        // SetLoading(false) must run before PopToDefaultState; otherwise
			        // PopToDefaultState would pop Loading itself and the later SetLoading(false)
			        // would pop the default menu.
			        SetLoading(true);
			        mMainMenuManager.MultiplayerManager.Reset(string.Format("{0}()", nameof(MainMenuUIScene))).Then(action => {
			            SetLoading(false);
			            PopToDefaultState();
			        });				 					 
			    },
				SetLoading,
                SetMatchmaking);

            // Lobby leave resets the session and unwinds to the menu like the multiplayer panel's
            // leave. Choosing a savegame stores the brief and pushes Lobby again, and backing out
            // of the savegame panel also pushes Lobby.
            mMultiplayerLobbyPanelController = new MultiplayerLobbyPanelController(mMainMenuView.MultiplayerLobbyPanel,
                mainMenuViewModel.MultiplayerLobbyPanel,
                mPlatform,
                mainMenuManager.UIManager,
                mInputManager,
                () => {
                    SetLoading(true);
                    mMainMenuManager.MultiplayerManager.Reset(string.Format("{0}()", nameof(MainMenuUIScene))).Then(action => {
                        SetLoading(false);
                        PopToDefaultState();
                    });
                },
                GotoLoadGameState(
                    savegameBrief =>
                    {
                        mainMenuViewModel.MultiplayerLobbyPanel.SetSavegameBrief(savegameBrief);
                        GotoMultiplayerLobbyState();
                    },
                    GotoMultiplayerLobbyState),
                (brief, mercenaryIds, mercenaryIndices) => mainMenuManager.LoadMultiplayerGame(brief.SavegamePath, mercenaryIds, mercenaryIndices, () => { Disconnect(PlatformError.MultiplayerConnectionLost); }),
                (difficulty, mercenaryIds, mercenaryIndices, skipTutorial)  => mainMenuManager.NewMultiplayerGame(mercenaryIds, mercenaryIndices, difficulty, skipTutorial),                
                SetLoading,
                SetMatchmaking);

		
			// States
			SetupStates();

			// Presence is set to the main menu; the three event subscriptions below are removed
			// again in Dispose.
			mPlatform.CurrentPresence = RichPresence.MainMenu.ToString();
            mMultiplayerManager.MultiplayerRequested += OnMultiplayerRequested;
            mMultiplayerManager.MultiplayerServiceDisconnected += OnMultiplayerServiceDisconnected;
            platform.OnlineStateChanged += OnOnlineStateChanged;

        }


        #endregion constructors

        #region methods

        /// <summary>
        /// Resets the loading flag, releases the controllers and navigation component this class
        /// owns, removes the handlers added in the constructor and calls base.Dispose last.
        /// </summary>
        public override void Dispose() {
            mShowLoadingState = false;
	        mProfileDisplayController.Dispose();
            mCreditsPanelController.Dispose();
	        mMultiplayerManager.MultiplayerRequested -= OnMultiplayerRequested;
            mMultiplayerManager.MultiplayerServiceDisconnected -= OnMultiplayerServiceDisconnected;
            mPlatform.OnlineStateChanged -= OnOnlineStateChanged;
            mMainMenuPanelController.Dispose();
            mStateMachine.Dispose();
            mDefaultUiNavigationComponent.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Pushes or pops Loading only when the value differs from mShowLoadingState, so
        /// SetLoading(true) twice pushes one state and an extra SetLoading(false) pops nothing. The
        /// pop removes whatever is on top, so nothing may be pushed over Loading while it shows.
        /// Before SetupStates creates the machine, only the flag changes.
        /// </summary>
        private void SetLoading(bool loading, string debugInfo = "") {
            if (loading == mShowLoadingState) {
                return;
            }
            mShowLoadingState = loading;
            if (mStateMachine != null) {
                if (mShowLoadingState) {
                    mStateMachine.PushState(mStateLoading, string.Format("{0} ({1})", "SetLoading", debugInfo));
                } else {
                    mStateMachine.PopState(string.Format("{0} ({1})", "SetLoading", debugInfo));
                }
            }
        }

        /// <summary>
        /// Keeps no flag and compares against the current top state instead. SetMatchmaking(false)
        /// pops only when Matchmaking is on top, and SetMatchmaking(true) pushes only when it is
        /// not.
        /// </summary>
        private void SetMatchmaking(bool matchmaking) {
            if (mStateMachine != null) {
                var isMatchmaking = mStateMachine.CurrentState.Value == mStateMatchmaking;
                if (matchmaking != isMatchmaking) {
                    if (matchmaking) {
                        mStateMachine.PushState(mStateMatchmaking, "SetMatchmaking");
                    } else {
                        mStateMachine.PopState("SetMatchmaking");
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Moves pointing to a gamepad-driven screen mouse. The old mouse controller is disposed
        /// and replaced, the system and simulated cursors are hidden, and the camera stops
        /// following the cursor.
        /// </summary>
        protected override void SetupGamepadController() {
            Cursor.visible = false;

            mInputController.Mouse.Dispose();
            mInputController.Mouse = new GamepadScreenMouseInputController(mInputController.InputUnityFunctionWrapper, mInputController.Mouse.MouseInputBehavior, mInputManager) {
                Camera = (mCameraController as IGameCamera)?.Camera
            };
	        // An emulated cursor is bounded to the screen and centred: at 1920x1080 the extents
	        // are 0..1920 and 0..1080, so it starts at (960, 540, 0). Screen height goes into the
	        // Z extent.
	        var emulatedScreenMouseCursor = mInputController.InputUnityFunctionWrapper.MouseCursor as EmulatedScreenMouseCursor;
            if (emulatedScreenMouseCursor != null) {
                emulatedScreenMouseCursor.ExtendX = new Vector2(0, Screen.width);
                emulatedScreenMouseCursor.ExtendZ = new Vector2(0, Screen.height);
                emulatedScreenMouseCursor.SetPosition(new Vector3(
                    (emulatedScreenMouseCursor.ExtendX.x + emulatedScreenMouseCursor.ExtendX.y)/2,
                    (emulatedScreenMouseCursor.ExtendZ.x + emulatedScreenMouseCursor.ExtendZ.y)/2, 0));
            }
	        
		    if (mCameraController != null) {
                mCameraController.IsFollowingCursor = false;
            }            

            mInputManager.SetSimulatedCursorVisible(false);

            // With the cursor hidden, focus moves to a button so the gamepad has a selection.
            SelectFirstElement();
        }

		/// <summary>
		/// Selects the first Button under the first controller of the current state. It does
		/// nothing when there is no machine, no current state, the state is not a MainMenuUIState,
		/// or no button exists.
		/// </summary>
		protected void SelectFirstElement() {
            if (mStateMachine == null || mStateMachine.CurrentState.Value == null) {
                return;
            }
            var mainMenuUIState = mStateMachine.CurrentState.Value as MainMenuUIState;
            if (mainMenuUIState != null) {
                var firstElement = mainMenuUIState.UIControllers.FirstOrDefault();
                if (firstElement != null) {
                    var buttons = firstElement.GameObject.GetComponentsInChildren<Button>();
                    if (buttons.Length > 0) {
                        buttons[0].Select();
                    }
                }
            }
        }

        private void GoToDifficultySelection() {
            mStateMachine.PushState(mStateDifficulty, "GoToDifficultySelection");
        }

        private void GoToMainMenu() {
			mStateMachine.PopState("GoToMainMenu");
        }

		/// <summary>
		/// Used as the back action of character selection reached from the intro. With the stack
		/// Default, Intro, CharacterSelection, the two pops return straight to Default. The audio
		/// then goes back to the menu state and the character selection loop stops.
		/// </summary>
		private void GoToMainMenuSkipIntro()
		{
            mStateMachine.PopState("GoToMainMenuSkipIntro");
			mStateMachine.PopState("GoToMainMenuSkipIntro");

            var audioEngine = new AudioEngine();
            if (audioEngine != null)
                audioEngine.Push<AudioParameters.GlobalState>(AudioParameters.@global, AudioParameters.GlobalState.menu);

            if (audioEngine != null)
                audioEngine.Trigger(AudioParameters.stop_charselection_loop);            
		}


        /// <summary>
        /// The savegame panel is shared by several flows, so the returned action installs this
        /// flow's select and back actions only when invoked, just before pushing LoadGame. The most
        /// recent opener's actions win.
        /// </summary>
        private Action GotoLoadGameState(Action<SavegameBrief> selectAction, Action backAction) {
			return () =>
			{
				mSavegamePanelController.SelectAction = selectAction;
				mSavegamePanelController.BackAction = backAction;
				mStateMachine.PushState(mStateLoadGame, "GotoLoadGameState");
			};
		}

        private void PlayIntroVideo()
        {
            mStateMachine.PushState(mStateIntro, "PlayIntroVideo");
        }

        private void PlayCredits()
        {
            mStateMachine.PushState(mStateCredits, "PlayCredits");
        }

        #region CharacterSelection

		/// <summary>
		/// Same pattern as GotoLoadGameState for the shared character selection panel. The confirm
		/// action receives difficulty, mercenary ids and the skip-tutorial flag, and difficulty
		/// selection later calls whichever action is installed.
		/// </summary>
		private Action GotoCharacterSelectionState(Action<int, int[], bool> confirmAction, Action backAction) {
			return () =>
			{
				mCharacterSelectionController.ConfirmAction = confirmAction;
				mCharacterSelectionController.BackAction = backAction;
				mStateMachine.PushState(mStateCharacterSelection, "GotoCharacterSelectionState");
			};
		}

		#endregion CharacterSelection

		private void GoToSettingsState() {
            mStateMachine.PushState(mStateSettings, "GoToSettingsState");
        }

		/// <summary>
		/// An active session is reset first and the stack rebuilt as Default then Multiplayer. An
		/// enabled but inactive service checks the multiplayer privilege, notifies when offline and
		/// opens the panel only when the privilege is granted. Otherwise a multiplayer-disabled
		/// notification is shown. Settings are hidden before Multiplayer is pushed.
		/// </summary>
		private void GotoMultiplayerState() {
		    if (mMultiplayerManager.IsActive) {
                SetLoading(true);
                mMultiplayerManager.Reset(string.Format("{0}()", nameof(MainMenuUIScene))).Then(
                        action => {							                            
                            SetLoading(false);
                            PopToDefaultState();
                            mSettingsPanelController.Show(false);
                            mStateMachine.PushState(mStateMultiplayer, "GotoMultiplayerState");
                        });
            }
            else if (mMultiplayerManager.IsEnabled) {
                SetLoading(true);
                mPlatform.CheckPrivilege(PlatformPriviledge.Multiplayer).Then(result => {
                    SetLoading(false);
                    if (!mPlatform.IsOnline) {
                        mPlatform.ShowNotification(PlatformError.NetworkNotAvailable);
                    } else if (result.Value) {
                        PopToDefaultState();
                        mSettingsPanelController.Show(false);
                        mStateMachine.PushState(mStateMultiplayer, "GotoMultiplayerState");
                    }
                }).OnError(action => Logger.Default.Error(string.Format("mPlatform.CheckPrivilege errpr {0}", action.Error)));
            }
            else {
                mPlatform.ShowNotification(PlatformError.MultiplayerDisabled);
            }
        }

        private void GotoMultiplayerLobbyState() {
            mStateMachine.PushState(mStateMultiplayerLobby, "GotoMultiplayerLobbyState");
        }

        /// <summary>
        /// Matchmaking is popped before Loading is pushed, so the later SetLoading(false) pops
        /// Loading. The error goes into the reset reason string, and the stack unwinds to the menu
        /// only from the notification's callback.
        /// </summary>
        private void Disconnect(PlatformError error) {
            SetMatchmaking(false);
            SetLoading(true);

            mMultiplayerManager.Reset(string.Format("{0}.{1} error: {2}", nameof(MainMenuUIScene), "Disconnect", error)).Then(
                        action => {
                            SetLoading(false);
                            mPlatform.ShowNotification(error, () => {
                                PopToDefaultState();
                            });
                });
        }

        /// <summary>
        /// Acts only when Multiplayer is anywhere in the stack and the platform is offline. A
        /// still-connected network reports the multiplayer service as unavailable; otherwise the
        /// network itself is reported.
        /// </summary>
        private void OnOnlineStateChanged() {
            if (mStateMachine.StateStack.Contains(mStateMultiplayer) && !mPlatform.IsOnline) {
                Disconnect(mPlatform.IsNetworkConnected ? PlatformError.MultiplayerNotAvailable : PlatformError.NetworkNotAvailable);
            }
        }

        private void OnMultiplayerServiceDisconnected() {
            Disconnect(PlatformError.MultiplayerNotAvailable);
        }

        private void OnMultiplayerRequested() {
            HandleMultiplayerRequest();            
        }
		#region Initialize

		/// <summary>
		/// Each state holds a single controller through a collection initializer. Default is pushed
		/// after Init as the first state, so it sits at the bottom of the stack, which
		/// PopToDefaultState relies on.
		/// </summary>
		private void SetupStates() {
			mStateMachine = new UIStateMachine("MainMenu");
		    mStateDefault = new MainMenuUIState("MenuDefault") {mMainMenuPanelController};
		    mStateDifficulty = new MainMenuUIState("DifficultySelection") {mDifficultySelectionUIController};
		    mStateCharacterSelection = new MainMenuUIState("CharacterSelection") {mCharacterSelectionController};
            mStateMultiplayer = new MainMenuUIState("Multiplayer") { mMultiplayerPanelController };
            mStateMultiplayerLobby = new MainMenuUIState("Lobby") { mMultiplayerLobbyPanelController };
            mStateLoadGame = new MainMenuUIState("LoadGame") { mSavegamePanelController };
		    mStateLoading = new MainMenuUIState("Loading") { mLoadingPanelController };
		    mStateSettings = new MainMenuUIState("Settings") { mSettingsPanelController };
		    mStateMatchmaking = new MainMenuUIState("Matchmaking") { mMatchmakingPanelController };
            mStateIntro = new MainMenuUIState("Intro") { mIntroPanelController };
            mStateCredits = new MainMenuUIState("Credits") { mCreditsPanelController };

			mStateMachine.Register(mStateDefault);
			mStateMachine.Register(mStateDifficulty);
			mStateMachine.Register(mStateCharacterSelection);
            mStateMachine.Register(mStateMultiplayer);
            mStateMachine.Register(mStateMultiplayerLobby);
            mStateMachine.Register(mStateLoadGame);
            mStateMachine.Register(mStateMatchmaking);
            mStateMachine.Register(mStateLoading);
            mStateMachine.Register(mStateSettings);
		    mStateMachine.Register(mStateIntro);
		    mStateMachine.Register(mStateCredits);
		    mStateMachine.Init();

		    mStateMachine.PushState(mStateDefault, "SetupStates");
		}

        /// <summary>
        /// Pops until Default is on top. It leaves mShowLoadingState untouched, so callers clear
        /// loading with SetLoading(false) before calling it.
        /// </summary>
        private void PopToDefaultState() {
            while (mStateMachine.CurrentState.Value != mStateDefault) {
                mStateMachine.PopState("");
            }
        }

        #endregion Initialize

        #endregion methods

        /// <summary>
        /// Hides credits, stops matchmaking, shows loading, resets the session, checks the
        /// multiplayer privilege, then accepts the request. On success the stack becomes Default
        /// then Multiplayer, and either a lobby is created through the view model when
        /// IsPlayTogether is set or the Lobby state is pushed. Offline, denied and failed cases
        /// hide loading; offline and failure also show a notification.
        /// </summary>
        public void HandleMultiplayerRequest() {
            if (mMultiplayerManager.IsEnabled) {
                mSystemUiViewModel?.PlatformNotificationManager?.Clear();
                if (mCreditsPanelController.IsControllerActive) {
                    mCreditsPanelController.Show(false);
                }

                SetMatchmaking(false);
                SetLoading(true);
                mMultiplayerManager.Reset(string.Format("{0}.{1}", nameof(MainMenuUIScene), "HandleMultiplayerRequest")).Then(action => {
                    mPlatform.CheckPrivilege(PlatformPriviledge.Multiplayer).Then(result => {
                        if (!mPlatform.IsOnline) {
                            SetLoading(false);
                            mPlatform.ShowNotification(PlatformError.NetworkNotAvailable);
                        }
                        else if (result.Value) {
                            mMultiplayerManager.AcceptMultiplayerRequest().Then(
                                    action2 => {
                                        SetLoading(false);
                                        PopToDefaultState();
                                        mSettingsPanelController.Show(false);
                                        mStateMachine.PushState(mStateMultiplayer, "Accept Invitation");
                                        if (mMultiplayerManager.IsPlayTogether) {
                                            mMainMenuViewModel.MultiplayerPanel.CreateLobby();
                                        }
                                        else {
                                            mStateMachine.PushState(mStateMultiplayerLobby, "Accept Invitation");
                                        }
                                    }).OnError(action2 => {
                                        SetLoading(false);
                                        var pfe = action2.Error as PlatformException;
                                        mPlatform.ShowNotification(pfe.PlatformError);
                                    });
                        }
                        else {
                            SetLoading(false);
                        }
                    });
                });
            }
        }
    }
}
