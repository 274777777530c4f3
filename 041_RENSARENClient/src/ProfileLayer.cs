/*
 * Builds and tears down the services tied to one user profile: savegame, multiplayer and
 * achievement managers, then the profile view model and main menu manager that depend on them.
 * Instantiate starts multiplayer initialization and then achievement initialization once that
 * finishes. Only after both does it create the UI objects and resolve the promise it returned. A
 * handler on the platform's controller-changed event shows or closes a gamepad-missing
 * notification while the layer is alive. Dispose shuts down the UI objects and services and
 * removes that handler.
 */
using System;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Dalvevio.Unity.Audio;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.UnityCommons.Input;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;

namespace RENSAREN.Client
{
    /// <summary>
    /// Mini layer containing all the stuffs related to a user profile
    /// </summary>
    public class ProfileLayer : IProfileLayer
    {
        private readonly BaseConfiguration mBaseConfiguration;
        private readonly IInputController mInputController;
        private readonly IInputManager mInputManager;
        private readonly IRuntimePlatform mRuntimePlatform;
        private readonly ISystemLayer mSystemLayer;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly ISavegameStorage mSavegameStorage;
        private readonly IPlatform mPlatform;

        /// <summary>
        /// Set true only inside the innermost callback of Instantiate, so it stays false while
        /// initialization is pending, and Dispose clears it again.
        /// </summary>
        private bool mIsInstantiated;
        /// <summary>
        /// The open gamepad-missing notification, or null when none is shown; Instantiate and
        /// OnControllerChanged create it, and OnControllerChanged and Dispose close it.
        /// </summary>
        private RENSAREN.Client.UIController.Misc.ControllerNotificationController mMissingController;

        /// <summary>
        /// True if this instance has been initialised
        /// </summary>
        public bool IsInstantiated { get { return mIsInstantiated; } }

        /// <summary>
        /// Constructor
        /// </summary>
        public ProfileLayer(ISystemLayer systemLayer, IRuntimePlatform runtimePlatform, BaseConfiguration baseConfiguration, IInputController inputController, IInputManager inputManager, IUpdateDispatcher updateDispatcher, ISavegameStorage savegmeStorage, IPlatform platform)
        {
            mSystemLayer = systemLayer;
            mRuntimePlatform = runtimePlatform;
            mBaseConfiguration = baseConfiguration;
            mInputController = inputController;
            mInputManager = inputManager;
            mUpdateDispatcher = updateDispatcher;
            mSavegameStorage = savegmeStorage;
            mPlatform = platform;
        }

        /// <summary>
        /// Manages savegames of this profile
        /// </summary>
        public Savegames.ISavegameManager SavegameManager { get; private set; }

        /// <summary>
        /// Main menu controller
        /// </summary>
        public IMainMenuManager MainMenuManager { get; private set; }

        /// <summary>
        /// View model for profile UI
        /// </summary>
        public IProfileUIViewModel ViewModel { get; private set; }

        /// <summary>
        /// Controls the multiplayer system
        /// </summary>
        public IMultiplayerManager MultiplayerManager { get; private set; }

        public IAchievementStorage AchievementStorage { get; private set; }

        /// <summary>
        /// Initialises this profile
        /// </summary>
        public IPromise<Nothing> Instantiate()
        {
            Logger.Default.Info($"{nameof(ProfileLayer)}.{nameof(Instantiate)}(): ");

            // Covers a controller that is already missing at startup, because the change handler
            // is not attached until the next step.
            if (!mPlatform.HasController)
            {
                Logger.Debug.Info($"[{typeof(ProfileLayer)}] Show missing controller");
                mMissingController = new UIController.Misc.ControllerNotificationController("Profile.GamePadPluggedOut");
            }

            // Attached here and removed in Dispose, so each Instantiate should be paired with a
            // Dispose to keep the handler from being attached twice.
            mPlatform.ControllerChanged += OnControllerChanged;
            var savegameHelpers = new SavegameHelpers(mSystemLayer.StaticData);
            // The savegame, multiplayer and achievement objects exist as soon as Instantiate
            // returns, but ViewModel and MainMenuManager stay null until the returned promise
            // resolves.
            SavegameManager = new Savegames.SavegameManager(mSavegameStorage, savegameHelpers, mPlatform.Settings.UseCustomSavegameUi, mPlatform.Settings.MaxSavegames, mSystemLayer.SettingsSystem.Settings.GameplaySettings, mBaseConfiguration.DebugMode, 2, mPlatform, mInputManager);
            MultiplayerManager = new Dalvevio.Multiplayer.MultiplayerManager(mPlatform, mUpdateDispatcher);
            AchievementStorage = mPlatform.CreateAchievementStorage();

            var promise = new Promise<Nothing>();
            // The two initializations run one after the other: achievement storage starts only
            // once the multiplayer manager's promise resolves. The returned promise is set only in
            // the inner callback, so a caller waiting on it sees the profile UI fully built.
            MultiplayerManager.Initialize().Then(action =>
            {
                AchievementStorage.Initialize().Then(action2=>
                {
                    // The flag is raised before the view model and menu exist, so inside this
                    // callback IsInstantiated is already true while ViewModel is still null.
                    mIsInstantiated = true;
                    var viewModel = new ProfileUIViewModel(mSystemLayer.StaticData, mPlatform, MultiplayerManager, SavegameManager, mBaseConfiguration);
                    ViewModel = viewModel;

                    MainMenuManager = new MainMenuManager(
                        this.ViewModel.MainMenuViewModel,
                        mInputController,
                        mInputManager,
                        mSystemLayer.UIFactory,
                        mSystemLayer.SceneLoader,
                        mSystemLayer.SystemUIViewModel.GenericLoadingScreenViewModel,
                        MultiplayerManager,
                        SavegameManager,
                        mBaseConfiguration,
                        mPlatform,
                        mSystemLayer
                        );

                    // The view model receives the menu manager only after the manager exists,
                    // because the manager is itself built from the view model's MainMenuViewModel;
                    // wiring it in two steps resolves that mutual dependency.
                    viewModel.Initialize(MainMenuManager);

                    promise.Set(new Nothing());
                });
            });

            return promise;
        }

        /// <summary>
        /// Kills this profile
        /// </summary>
        public void Dispose()
        {
            Logger.Default.Info($"{nameof(ProfileLayer)}.{nameof(Dispose)}()");

            if (mMissingController != null)
            {
                mMissingController.Close();
                mMissingController = null;
            }

            mIsInstantiated = false;
            // Null-conditional calls let Dispose run even if Instantiate never finished; a null
            // AchievementStorage or MultiplayerManager casts to null and is skipped.
            MainMenuManager?.Dispose();
            ViewModel?.Dispose();
            ((IDisposable)AchievementStorage)?.Dispose();
            AchievementStorage = null;
            ((IDisposable)MultiplayerManager)?.Dispose();
            MultiplayerManager = null;
            // Detaches the handler from Instantiate so later controller changes no longer reach
            // this layer.
            mPlatform.ControllerChanged -= OnControllerChanged;
        }

        private void OnControllerChanged()
        {
            // A second disconnect with no reconnect in between closes the earlier notification
            // before it replaces the field.
            if (!mPlatform.HasController)
            {
                Logger.Debug.Info($"[{typeof(ProfileLayer)}] Show missing controller");
                mMissingController?.Close();
                mMissingController = new UIController.Misc.ControllerNotificationController("Profile.GamePadPluggedOut");
            }
            else if (mMissingController != null)
            {
                // A reconnect closes the notification; if none was showing, this branch is
                // skipped.
                mMissingController.Close();
                mMissingController = null;
            }

            // Runs on every change event while a controller is present, not only after a
            // disconnect, and resets input to player 0 whenever the platform settings leave
            // joystick assignment off.
            if (mPlatform.HasController && !mPlatform.Settings.AutoAssignJoysticks)
            {
                mInputManager.SwitchActivePlayer(0);
            }
        }
    }
}
