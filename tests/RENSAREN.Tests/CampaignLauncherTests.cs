using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Codify;
using Dalvevio.Platform;
using Dalvevio.Unity.ThirdPartyIntegration;
using Dalvevio.Unity.UnityUI;
using RENSAREN.Client;
using RENSAREN.Client.Debugging.Modules;
using RENSAREN.Client.Dialogue;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.UnityCommons.Input.UINavigation;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using CampaignLocalization = RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment.LocalizationManager;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign start as the README's second start command runs it: PlatformUnityLauncher and
    /// CampaignUnityLauncher on objects of their own, the stand-in engine's frames stepped, the data
    /// read from a copy of the shipped UnityStandInData. The scene objects that the start's scenes
    /// hold (the MouseCursor, the dialogue callbacks, the SystemUI scene's splash and loading
    /// screens, the notification canvas) are made by the test, as the scenes would hold them; so
    /// are, where a test asks, the MainMenuUI scene's panels and the prefabs of its screens.
    /// What the player does on the splash screen and in the console's input box (a key press, typed
    /// text) the stand-in engine takes no input for, so the test calls what the press and the
    /// return key call.
    /// </summary>
    [Collection("Engine")]
    public class CampaignLauncherTests
    {
        [Fact]
        public void AConfigurationThatFailsIsReportedInANoticeWhoseOkQuitsTheGame()
        {
            using (var start = new CampaignStart(false, "no configuration"))
            {
                PlayerLoop.Step();
                GameObject dialog = start.NotificationCanvas.GetComponentsInChildren<CodeAccess>().Single(a => a.name.StartsWith("ConfirmOrCancelDialog")).gameObject;
                Assert.Equal("Misc.GameCouldNotBeLoaded", dialog.GetComponent<CodeAccess>().GetComponent<ITextMeshProUGUIAccess>("DescriptionText").Text);

                dialog.GetComponent<CodeAccess>().GetComponent<JANButton>("YesButton").onClick.Invoke();

                Assert.True(PlayerLoop.QuitRequested);
                Assert.True(start.Platform.IsClientStarted);
            }
        }

        [Fact]
        public void TheLauncherOutlivesASingleModeSceneLoad()
        {
            using (var start = new CampaignStart(false))
            {
                start.RunUntil(() => start.Log.Any(l => l.Contains("SystemLayer.Instantiate")));

                SceneManager.LoadScene("00-00_Intro");
                start.RunUntil(() => SceneManager.GetActiveScene().name == "00-00_Intro");

                Assert.True(start.Launcher != null);
                // Its input manager reads the mouse of the input controller the launcher handed it.
                Assert.True(start.SystemLayer.InputManager.HasMouseController());
            }
        }

        [Fact]
        public void TheProfileLayerIsBuiltOnceTheStaticDataIsLoadedAndTheSplashScreenContinues()
        {
            using (var start = new CampaignStart(false))
            {
                bool? staticDataWhenOffered = null;
                start.SystemUILoaded = systemLayer => systemLayer.SystemUIViewModel.SplashScreen.ShowContinueText.ValueChanged +=
                    offered => { if (offered) staticDataWhenOffered = systemLayer.StaticData != null; };
                // Frames stepped at once get the splash screen up before the static data is read.
                start.RunUntil(() => start.SystemLayer?.SystemUIViewModel?.SplashScreen.Visibility.Value == true, 0);
                start.RunUntil(() => staticDataWhenOffered != null);
                PlayerLoop.RunFrames(5);

                Assert.True(staticDataWhenOffered);
                Assert.DoesNotContain(start.Log, l => l.Contains("ProfileLayer.Instantiate"));

                start.SystemLayer.SystemUIViewModel.SplashScreen.Continue();
                start.RunUntil(() => start.Log.Any(l => l.Contains("LoadUserInterfaceScene(): MainMenuUI")));

                Assert.Contains(start.Log, l => l.Contains("ProfileLayer.Instantiate"));
            }
        }

        [Fact]
        public void TheCampaignsTextsAreLoadedBeforeItsSystemUI()
        {
            using (var start = new CampaignStart(false))
            {
                start.RunUntil(() => start.SystemLayer?.SystemUIViewModel?.SplashScreen.Visibility.Value == true);

                Assert.Equal("New Campaign", CampaignLocalization.Translate("MainMenu.NewCampaign"));
                Assert.Equal("Press any key", start.ScreenText("SplashScreen", "PressAnyKey"));
                // The loading screen writes its view model's text, translated when the view model
                // is built, into its blank part.
                Assert.Equal("Loading...", start.SystemLayer.SystemUIViewModel.GenericLoadingScreenViewModel.LoadingMenuText.Value);
                Assert.Equal("Loading...", start.ScreenText("LoadingScreen", "Message"));
                Assert.False(CampaignLocalization.HasTranslation("Connecting_To_Gameserver_Message"));
            }
        }

        [Fact]
        public void TheOnlineStartReadsItsOwnRowsOfTheSharedLocalizationFile()
        {
            using (var start = new CampaignStart(false))
            {
                var coroutines = new GameObject("coroutines").AddComponent<Coroutines>();
                var loaded = new StandalonePlatform(coroutines, null, null).LocalizationLoader.Load();
                start.RunUntil(() => loaded.HasFinished);

                Dictionary<string, string> rows = loaded.Value.Translations.ToDictionary(r => r.Key, r => r.Value);
                Assert.Equal("English", loaded.Value.Language);
                Assert.Equal("Maintenance", rows["MaintenanceScreen_DefaultTitle"]);
                Assert.DoesNotContain("MainMenu.NewCampaign", rows.Keys);
            }
        }

        [Fact]
        public void TheDebugConsoleRunsTheCampaignCommandsAgainstTheProfileThenTheCampaign()
        {
            using (var start = new CampaignStart(true))
            {
                start.RunUntil(() => start.SystemLayer?.SystemUIViewModel?.SplashScreen.ShowContinueText.Value == true);
                start.SystemLayer.SystemUIViewModel.SplashScreen.Continue();
                start.RunUntil(() => start.Log.Any(l => l.Contains("LoadUserInterfaceScene(): MainMenuUI")));
                var console = start.LauncherField<ConsoleModule>("mConsole");

                console.Execute("QuickStart SomeMap");
                Assert.Contains(start.Log, l => l.EndsWith("This command can only be executed while in a campaign"));

                // The menu instantiates its campaign layer as the first step of a new or loaded campaign.
                start.LauncherField<IProfileLayer>("mProfileLayer").MainMenuManager.CampaignLayer.Instantiate();
                console.Execute("QuickStart SomeMap");
                Assert.Contains("SomeMap", start.ScreenText("LoadingScreen", "TipMessage"));
            }
        }

        [Fact]
        public void TheMainMenuIsBuiltWithItsOptionsAndTheBrightnessPreviewWithoutDepthOfField()
        {
            using (var start = new CampaignStart(false))
            {
                var previewProfile = ScriptableObject.CreateInstance<PostProcessingProfile>();
                previewProfile.depthOfField.enabled = true;
                start.WithMainMenu(previewProfile);
                start.RunUntil(() => start.SystemLayer?.SystemUIViewModel?.SplashScreen.ShowContinueText.Value == true);
                start.SystemLayer.SystemUIViewModel.SplashScreen.Continue();
                start.RunUntil(() => start.Log.Any(l => l.Contains("MainMenuUIScene.MainMenuUIScene()")));

                Assert.DoesNotContain(start.Log, l => l.Contains("MainMenuUIScene..ctor"));
                Assert.False(previewProfile.depthOfField.enabled);
            }
        }

        /// <summary>
        /// One campaign start on a copy of the shipped data (debug mode as asked, or another
        /// configuration text), with the savegames under a home folder of its own or the one given,
        /// and Steam not running or signed in as the given user. It runs fullscreen on the
        /// settings' field defaults, as no default-settings asset is given.
        /// </summary>
        internal sealed class CampaignStart : IDisposable
        {
            // Appended to by whichever thread logs: read through the Log snapshot.
            private readonly List<string> mLog = new List<string>();
            public readonly CampaignUnityLauncher Launcher;
            public readonly IPlatform Platform;
            public readonly GameObject NotificationCanvas;
            public Action<ISystemLayer> SystemUILoaded;

            private readonly string mData;
            private readonly string mHome;
            private readonly string mDataBefore;
            private readonly string mSteamUser;
            private readonly bool mSteamEverUp;
            private readonly bool mFullScreen;
            private readonly Application.LogCallback mRecord;
            private readonly Dictionary<string, GameObject> mScreens = new Dictionary<string, GameObject>();
            private bool mMainMenu;
            private static readonly string[] MainMenuPrefabs = { "UI/MainMenu/OptionsPanel", "UI/MainMenu/OptionsDetailsPanel", "UI/MainMenu/OptionsLeftRightPanel",
                "UI/MainMenu/OptionsSliderPanel", "UI/Combat/InputActionInfoPanel", "UI/MainMenu/CharacterDetails", "UI/GammaCorrectionScene" };

            public CampaignStart(bool debugMode, string configurationText = null, string home = null, string steamUser = null)
            {
                mData = Path.Combine(Path.GetTempPath(), "CampaignLauncherTests-" + Guid.NewGuid().ToString("N"));
                string root = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(root, "RENSAREN.Client.csproj")))
                {
                    root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
                }
                string shipped = Path.Combine(root, "041_RENSARENClient", "UnityStandInData");
                foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith("DefaultSettings_Windows.json")))
                {
                    string copy = Path.Combine(mData, Path.GetRelativePath(shipped, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                string configuration = Path.Combine(mData, "Resources", "Mobile_Access_TMP", "clientBaseConfig.xml");
                File.WriteAllText(configuration, configurationText ?? File.ReadAllText(configuration).Replace("<DebugMode>false</DebugMode>", "<DebugMode>" + debugMode.ToString().ToLowerInvariant() + "</DebugMode>"));
                Directory.CreateDirectory(Path.Combine(home ?? mData, "Documents"));

                mHome = Environment.GetEnvironmentVariable("HOME");
                // Steam comes up once a process, and an earlier test of the run may have brought it
                // up: the start runs with Steam not running, as the README's start command does,
                // unless a user is given.
                mSteamUser = Environment.GetEnvironmentVariable("STEAMWORKS_STUB_USER_ID");
                mSteamEverUp = (bool)SteamEverUp.GetValue(null);
                Environment.SetEnvironmentVariable("STEAMWORKS_STUB_USER_ID", steamUser);
                SteamEverUp.SetValue(null, false);
                mFullScreen = Screen.fullScreen;
                mDataBefore = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
                Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", mData);
                Environment.SetEnvironmentVariable("HOME", home ?? mData);
                Screen.fullScreen = true;
                mRecord = (text, stackTrace, type) => { lock (mLog) mLog.Add(text); };
                Application.logMessageReceived += mRecord;
                SceneManager.sceneLoaded += OnSceneLoaded;
                // An earlier start of another test class may have left its scenes.
                UnloadScenes();
                PlayerLoop.Reset();
                // Loaded text stays cached by its path, so an earlier start's configuration would be read.
                foreach (UnityEngine.Object asset in Resources.FindObjectsOfTypeAll(typeof(TextAsset)))
                {
                    Resources.UnloadAsset(asset);
                }
                // The prefabs the notification dialog is built from, with the parts their art holds.
                Prefab("UI/ConfirmOrCancelDialog", "DescriptionText", "YesText", "NoText").AddPart("ConfirmGlyphAnchor").AddPart("CancelGlyphAnchor");
                Prefab("UI/Items/SceneBlocker");
                Prefab("UI/Combat/GlyphImagePanel");

                NotificationCanvas = new GameObject("PlatformNotificationCanvas", typeof(RectTransform));
                new GameObject("MouseCursor").AddComponent<Image>();
                new GameObject("DialogueManager").AddComponent<DialogueEventCallbacks>();
                Platform = new GameObject("PlatformUnityLauncher").AddComponent<PlatformUnityLauncher>().Platform;
                Launcher = new GameObject("CampaignUnityLauncher").AddComponent<CampaignUnityLauncher>();
            }

            private static readonly FieldInfo SteamEverUp = typeof(SteamManager).GetField("s_EverInialized", BindingFlags.NonPublic | BindingFlags.Static);

            public ISystemLayer SystemLayer { get { return LauncherField<ISystemLayer>("mSystemLayer"); } }

            /// <summary>The lines logged so far.</summary>
            public List<string> Log { get { lock (mLog) return mLog.ToList(); } }

            public T LauncherField<T>(string name)
            {
                return (T)typeof(CampaignUnityLauncher).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Launcher);
            }

            public string ScreenText(string screen, string part)
            {
                return mScreens[screen].GetComponent<CodeAccess>().GetComponent<ITextMeshProUGUIAccess>(part).Text;
            }

            /// <summary>Steps frames (at most a thousand, each giving the loads on other threads a moment).</summary>
            public void RunUntil(Func<bool> done, int millisecondsAFrame = 10)
            {
                PlayerLoop.Run(1000, () =>
                {
                    Thread.Sleep(millisecondsAFrame);
                    return done();
                });
                Assert.True(done(), "the start stopped before it got there:\n" + string.Join("\n", Log));
            }

            /// <summary>
            /// The MainMenuUI scene's panels (the menu panel under its navigation and event system)
            /// and the prefabs the menu builds its screens from, as their art holds them; the
            /// brightness preview's camera renders with the given profile.
            /// </summary>
            public void WithMainMenu(PostProcessingProfile previewProfile)
            {
                mMainMenu = true;
                foreach (string path in MainMenuPrefabs)
                {
                    Prefab(path);
                }
                GameObject camera = Resources.Load<GameObject>("UI/GammaCorrectionScene").AddPart("Camera").transform.Find("Camera").gameObject;
                camera.AddComponent<Camera>();
                camera.AddComponent<PostProcessingAccess>().GetComponent<PostProcessingBehaviour>().profile = previewProfile;
            }

            private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
            {
                if (scene.name == "MainMenuUI" && mMainMenu)
                {
                    GameObject navigation = new GameObject("Navigation", typeof(DefaultUiNavigationComponent), typeof(EventSystem), typeof(StandaloneInputModule));
                    SceneManager.MoveGameObjectToScene(navigation, scene);
                    foreach (string name in new[] { "MainMenuBackgroundPanel", "BuildRevision", "CharacterSelection", "MultiplayerPanel", "MainMenuPanel", "OptionsPanel", "SavegamePanel",
                        "ProfileDisplay", "MultiplayerLobbyPanel", "DifficultySelection", "LoadingScreen", "MatchmakingPanel", "GameIntroPanel", "Credits" })
                    {
                        GameObject panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/MainMenuUI/" + name));
                        panel.name = name;
                        panel.AddComponent<CodeAccess>();
                        SceneManager.MoveGameObjectToScene(panel, scene);
                        if (name == "MainMenuPanel")
                        {
                            panel.transform.SetParent(navigation.transform, false);
                        }
                    }
                }
                if (scene.name != "SystemUI")
                {
                    return;
                }
                mScreens["SplashScreen"] = Access("SplashScreen").AddText("PressAnyKey").AddText("MessageText").AddPart("MessagePanel");
                mScreens["LoadingScreen"] = Access("LoadingScreen").AddText("Message").AddText("TipMessage").AddPart("LoadingAnimation");
                foreach (GameObject screen in mScreens.Values)
                {
                    SceneManager.MoveGameObjectToScene(screen, scene);
                }
                SystemUILoaded?.Invoke(SystemLayer);
            }

            public void Dispose()
            {
                UnloadScenes();
                PlayerLoop.Reset();
                SceneManager.sceneLoaded -= OnSceneLoaded;
                Application.logMessageReceived -= mRecord;
                CampaignLocalization.SetDefault();
                foreach (string prefab in new[] { "UI/ConfirmOrCancelDialog", "UI/Items/SceneBlocker", "UI/Combat/GlyphImagePanel" }.Concat(MainMenuPrefabs))
                {
                    Resources.UnloadAsset(Resources.Load<GameObject>(prefab));
                }
                Screen.fullScreen = mFullScreen;
                Environment.SetEnvironmentVariable("HOME", mHome);
                Environment.SetEnvironmentVariable("STEAMWORKS_STUB_USER_ID", mSteamUser);
                SteamEverUp.SetValue(null, mSteamEverUp);
                Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", mDataBefore);
                Directory.Delete(mData, true);
            }

            // The stand-in engine keeps its scenes over a reset, and a scene is found by its name.
            private static void UnloadScenes()
            {
                foreach (string scene in new[] { "SystemUI", "MainMenuUI" })
                {
                    while (SceneManager.UnloadScene(scene))
                    {
                    }
                }
            }

            private static GameObject Prefab(string path, params string[] texts)
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                prefab.AddComponent<CodeAccess>();
                foreach (string text in texts)
                {
                    prefab.AddText(text);
                }
                return prefab;
            }

            private static GameObject Access(string name)
            {
                var root = new GameObject(name, typeof(RectTransform));
                root.AddComponent<CodeAccess>();
                return root;
            }
        }

        private sealed class Coroutines : MonoBehaviour, RENSAREN.UnityCommons.Interfaces.ICoroutineService
        {
        }
    }

    /// <summary>The text component of a screen's art, as the generated views read it.</summary>
    internal sealed class SceneText : MonoBehaviour, ITextMeshProUGUIAccess
    {
        public string Text { get; set; }
        public Color Color { get; set; }
        public bool RaycastTarget { get; set; }
        public float PreferredHeight { get { return 0f; } }
        public TextAnchor Alignment { get { return TextAnchor.UpperLeft; } }
    }

    internal static class ScenePartExtensions
    {
        public static GameObject AddPart(this GameObject parent, string name)
        {
            new GameObject(name, typeof(RectTransform)).transform.SetParent(parent.transform, false);
            return parent;
        }

        public static GameObject AddText(this GameObject parent, string name)
        {
            var part = new GameObject(name, typeof(RectTransform));
            part.AddComponent<SceneText>();
            part.transform.SetParent(parent.transform, false);
            return parent;
        }
    }
}
