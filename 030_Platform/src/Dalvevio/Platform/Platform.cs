/*
 * Implements the Steam variant of the platform layer. The constructor creates the SteamManager
 * that opens the Steam API, StartClient turns the signed-in Steam account into the active user,
 * and Update pumps Steam callbacks each time it is called. It tracks whether any joystick is
 * attached through the Rewired connect and disconnect events. It also provides file-based savegame
 * storage and Steam achievement storage, and maps Steam or caller-supplied language names to the
 * game's language keys. Dispose unhooks the input events and shuts down the Steam API.
 */
using System;
using System.IO;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Functional;
using Rewired;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Steamworks;

namespace Dalvevio.Platform {
    public class Platform : APlatform {
        public override IUser ActiveUser => mActiveUser;
        public override bool IsOnline => mIsOnline;

        public override HardwareVersion GetHardwareVersion() {
            return HardwareVersion.Default;
        }

        public SteamManager SteamManager => mSteamManager;
        public static string SavegameStoragePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jagged Alliance Rage");

        public override string PlatformName => "Steam";

        public override PlatformSettings Settings { get; } = new PlatformSettings {
            UseCustomSavegameUi = false,
            AutoAssignJoysticks = true,
            CanSwitchUser = false,
            MaxSavegames = -1,
            SaveSettingPerUser = false
        };

        private SteamManager mSteamManager;
        private SteamUser mActiveUser;

        private bool mIsOnline = true;

        public Platform(IApplication application) : base(application) {
            // After one successful Steam API init in the process, constructing another Platform
            // throws from the SteamManager constructor; a failed init does not block a later
            // attempt.
            mSteamManager = new SteamManager(Application);

            // Starts as true instead of being read from the joystick list; only a later connect or
            // disconnect event recomputes it.
            HasController = true;
            ReInput.ControllerConnectedEvent += OnControllerConnected;
            ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
        }

        public override void Dispose() {
            // Removing the handlers from the static Rewired events releases their reference to
            // this instance, so the handlers stop running after disposal.
            ReInput.ControllerConnectedEvent -= OnControllerConnected;
            ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
            mSteamManager.Dispose();
        }

        public override IPromise<Nothing> StartClient() {
            var promise = base.StartClient() as Promise<Nothing>;

            
            // If Steam failed to initialise, ActiveUser stays null and the promise still resolves
            // with success.
            if (mSteamManager.Initialized) {
                mActiveUser = new SteamUser(Steamworks.SteamUser.GetSteamID());
            }
            
            return promise.Set(new Nothing());
        }

        protected override void UpdateRichPresence() {
        }

        public override bool EngageUser(bool assignUser) {
            return true;
        }

        public override IPromise<Nothing> SwitchUser() {
            return new Promise<Nothing>().Set(new Nothing());
        }

        public override ISavegameStorage CreateSavegameStorage(IUpdateDispatcher dispatcher) {
            return new FileSavegameStorage(SavegameStoragePath, "jars");
        }

        public override IAchievementStorage CreateAchievementStorage() {
            return new SteamAchievementStorage(this);
        }

        public override void Update(IDeltaTime delta) {
            // Steam callbacks, including those that SteamAchievementStorage registers, are
            // delivered only while this keeps calling SteamAPI.RunCallbacks through
            // SteamManager.Update.
            mSteamManager?.Update();
        }

        public override void SignOut() {
            mActiveUser = null;
            FireUserChanged();
        }

        public override void IncreaseStat(Stats.StatName statName) {
        }

        public override void ToggleOnlineState() {
            mIsOnline = !mIsOnline;
            FireOnlineStateChanged();
        }

        public override void DisableSplashScreen() {
        }

        private void OnControllerConnected(ControllerStatusChangedEventArgs args) {
            Logger.Debug.Info($"[{typeof(Platform).Name}] Controller {args.controllerId} connected.");

            // The flag is recomputed from the current joystick list rather than counted from
            // events. For example, unplugging one of two pads leaves it true and fires nothing,
            // while unplugging the last one flips it to false and fires FireControllerChanged.
            var hasController = !ReInput.controllers.Joysticks.IsEmpty();
            if (HasController != hasController) {
                HasController = hasController;
                FireControllerChanged();
            }
        }

        private void OnControllerDisconnected(ControllerStatusChangedEventArgs args) {
            Logger.Debug.Info($"[{typeof(Platform).Name}] Controller {args.controllerId} disconnected.");

            var hasController = !ReInput.controllers.Joysticks.IsEmpty();
            if (HasController != hasController) {
                HasController = hasController;
                FireControllerChanged();
            }
        }

        public override string GetPlatformLanguage(string toString){
            // Online, the Steam game language code is used, which SteamManager reports as
            // "english" when the API is not initialised. Offline, the caller's string is used
            // instead.
            var language = IsOnline ? SteamManager.GetSteamLanguage() : toString;
            // The lowercase Steam code and the capitalised name both map to one key. For example,
            // "koreana" or "Korean" gives "Korean", "brazilian" or "Portuguese" gives
            // "BrazilianPort", and "schinese", "Chinese" or "ChineseSimplified" gives
            // "SimpChinese".
            switch (language){
                case "english":
                case "English":
                    language = "English";
                    break;
                case "german":
                case "German":
                    language = "German";
                    break;
                case "italian":
                case "Italian":
                    language = "Italian";
                    break;
                case "spanish":
                case "Spanish":
                    language = "Spanish";
                    break;
                case "french":
                case "French":
                    language = "French";
                    break;
                case "polish":
                case "Polish":
                    language = "Polish";
                    break;
                case "russian":
                case "Russian":
                    language = "Russian";
                    break;
                case "koreana":
                case "Korean":
                    language = "Korean";
                    break;
                case "brazilian":
                case "Portuguese":
                    language = "BrazilianPort";
                    break;
                case "japanese":
                case "Japanese":
                    language = "Japanese";
                    break;
                case "schinese":
                case "Chinese":
                case "ChineseSimplified":
                    language = "SimpChinese";
                    break;
                // Any unmatched value, including null, falls back to "English"; for example
                // "turkish" returns "English".
                default:
                    language = "English";
                    break;
            }

            return language;
        }
    }
}
