using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Codify;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.ThirdPartyIntegration;
using RENSAREN.Client;
using RENSAREN.Client.Achievements;
using RENSAREN.Client.Configuration;
using RENSAREN.Client.Debugging;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UIController.Misc;
using RENSAREN.Client.UserInterface;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static RENSAREN.Tests.ClientCommandsTests;
using Object = UnityEngine.Object;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's system layer built as the launcher builds it (the Steam platform, which a
    /// process can bring up once, the input controller and the GUI check stood in for), on a
    /// windowed screen, with the shipped data: the settings are loaded and saved on each start (the
    /// second reads the first's file), the static data's completion comes back on the frames'
    /// thread, and the system UI writes its texts into the parts of its screens, whose art is
    /// missing. The achievements' platform ids.
    /// </summary>
    [Collection("Engine")]
    public class CampaignSettingsTests
    {
        /// <summary>The launcher's part: the coroutines of the layers.</summary>
        private sealed class Launcher : MonoBehaviour, IGameClientUnityLauncher, ICoroutineService
        {
            public ICoroutineService CoroutineService => this;
            public IDebugMenu DebugMenu => null;
            public IDebugMenuConsole DebugMenuConsole => null;
            public IGameClientNonUnity GameClient => null;
            public void HideDebugInfo(bool hide) { }
        }

        private sealed class Start
        {
            public SystemLayer Layer;
            public bool Instantiated;
            public int FramesThread = Thread.CurrentThread.ManagedThreadId;
            public int StaticDataThread;
            public GameObject SplashScreen;
            public GameObject LoadingScreen;
        }

        [Fact]
        public void SettingsAreLoadedAndSavedOnEveryStart()
        {
            InSavesFolder(saves =>
            {
                Start first = RunStart(saves);
                first.Layer.SystemUIViewModel.SettingsViewModel.AudioSettingsViewModel.SetMasterVolume(0.25f);
                first.Layer.SystemUIViewModel.SettingsViewModel.AudioSettingsViewModel.Apply(true);
                Start second = RunStart(saves);

                Assert.True(second.Instantiated);
                SettingsScriptableObject settings = second.Layer.SettingsSystem.Settings;
                Assert.Equal(0.25f, settings.AudioSettings.MasterVolume.Value);
                Assert.Equal(WindowModeDefinition.DefinitionType.Windowed, settings.VideoSettings.WindowMode.Value);
                Assert.NotEmpty(settings.GameplaySettings.AvailableVoiceLanguages);
            });
        }

        [Fact]
        public void TheStaticDataArrivesOnTheFramesThread()
        {
            InSavesFolder(saves =>
            {
                Start start = RunStart(saves);

                Assert.Equal(start.FramesThread, start.StaticDataThread);
            });
        }

        [Fact]
        public void TheSystemScreensWriteTheirTextsIntoTheirBlankParts()
        {
            InSavesFolder(saves =>
            {
                Start start = RunStart(saves);

                Assert.True(start.Instantiated);
                Assert.Equal(LocalizationManager.Translate("Misc.PressAnyKeyId"), new SystemUIView.SplashScreenView(start.SplashScreen).PressAnyKey.Text);
                string loading = start.Layer.SystemUIViewModel.GenericLoadingScreenViewModel.LoadingMenuText.Value;
                Assert.NotEmpty(loading);
                Assert.Equal(loading, new LoadingScreenView(start.LoadingScreen).Message.Text);
            });
        }

        /// <summary>
        /// All 33 achievements and Mercenary, as the achievement system makes them: on Steam they
        /// take the places 0 to 33 of the list, on PS4 1 to 33 (Mercenary has none there), on Xbox
        /// One 7 to 40.
        /// </summary>
        [Fact]
        public void EachAchievementHasItsOwnIdOnEachPlatform()
        {
            var storage = Fake<IAchievementStorage>.Create();
            storage.Answers["get_IsEnabled"] = a => true;
            var achievements = new List<AnAchievement>();
            storage.Answers["IncrementAchievement"] = a => { achievements.Add((AnAchievement)a[0]); return null; };
            storage.Answers["GetAchievementState"] = a => { achievements.Add((AnAchievement)a[0]); return AchievementState.Achieved; };

            var entities = Fake<IEntityDefinitionData>.Create();
            foreach (string templates in new[] { "GetWeaponTemplates", "GetKitchenUtensilTemplates", "GetPlayerAgentTemplates", "GetMapTemplates" })
                entities.Answers[templates] = a => new EntityTemplate[0];
            var skills = Fake<ISkillDefinitionData>.Create();
            skills.Answers["GetHeroSkillTemplates"] = a => new SkillDefinition[0];
            var gameData = Fake<IGameData>.Create();
            gameData.Answers["get_EntityDefinitions"] = a => entities.Object;
            gameData.Answers["get_Skills"] = a => skills.Object;

            Activator.CreateInstance(typeof(AnAchievement).Assembly.GetType("RENSAREN.Client.Achievements.AchievementSystem"),
                null, null, storage.Object, null, null, gameData.Object, null);

            Assert.Equal(34, achievements.Count);
            Assert.Equal(Enumerable.Range(0, 34), achievements.Select(a => a.SteamAchievementId).OrderBy(id => id));
            Assert.Equal(new[] { -1 }.Concat(Enumerable.Range(1, 33)), achievements.Select(a => a.Ps4AchievementId).OrderBy(id => id));
            Assert.Equal(Enumerable.Range(7, 34), achievements.Select(a => a.XboxOneAchievementId).OrderBy(id => id));
        }

        /// <summary>
        /// Builds the system layer with the launcher's arguments on a windowed screen and steps the
        /// frames until it is instantiated and the static data is in. The SystemUI scene's two
        /// screens are blank placeholders (their art is missing) with the CodeAccess their views
        /// read through.
        /// </summary>
        private static Start RunStart(string saves)
        {
            var start = new Start();
            string before = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
            Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", Path.Combine(RepositoryRoot(), "041_RENSARENClient", "UnityStandInData"));
            Action<Scene, LoadSceneMode> placeholders = (scene, mode) =>
            {
                if (scene.name != "SystemUI") return;
                start.SplashScreen = Placeholder("SplashScreen", scene);
                start.LoadingScreen = Placeholder("LoadingScreen", scene);
            };
            SceneManager.sceneLoaded += placeholders;
            PlayerLoop.Reset();
            // Scenes stay loaded across PlayerLoop.Reset: an earlier start's system UI goes first.
            if (SceneManager.GetSceneByName("SystemUI").isLoaded)
            {
                SceneManager.UnloadSceneAsync("SystemUI");
                PlayerLoop.Step();
            }
            Screen.fullScreen = false;
            try
            {
                var launcher = new GameObject("Launcher").AddComponent<Launcher>();
                var inputManager = new InputManager(1, launcher);
                var application = Fake<IApplication>.Create();
                var platform = Fake<IPlatform>.Create();
                platform.Answers["get_Application"] = a => application.Object;
                start.Layer = new SystemLayer(new RENSAREN.Client.RuntimePlatforms.RuntimePlatformFactory(null, new RENSAREN.Client.ResourceLoading.ApplicationEnvironment()).CreatePlatform(),
                    platform.Object, new BaseConfiguration(), launcher, Fake<IInputController>.Create().Object, inputManager, new UpdateDispatcher(false),
                    Fake<IOverGuiCheck>.Create().Object, new FileSavegameStorage(saves), new PlatformNotificationManager(inputManager));
                start.Layer.Instantiate().Then(p => start.Instantiated = true);
                bool watching = false;
                PlayerLoop.Run(1000, () =>
                {
                    Thread.Sleep(5);
                    // The view model is there from the frame the settings are loaded in; the static
                    // data, loaded on another thread from that frame on, can come back no sooner.
                    if (start.Layer.SystemUIViewModel != null && !watching)
                    {
                        watching = true;
                        start.Layer.SystemUIViewModel.StaticDataLoaded.ValueChanged += loaded => start.StaticDataThread = Thread.CurrentThread.ManagedThreadId;
                    }
                    return start.Instantiated && start.StaticDataThread != 0;
                });
            }
            finally
            {
                SceneManager.sceneLoaded -= placeholders;
                Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", before);
            }
            return start;
        }

        private static void InSavesFolder(Action<string> test)
        {
            string saves = Path.Combine(Path.GetTempPath(), "CampaignSettingsTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                test(saves);
            }
            finally
            {
                if (Directory.Exists(saves)) Directory.Delete(saves, true);
            }
        }

        private static GameObject Placeholder(string name, Scene scene)
        {
            GameObject screen = Object.Instantiate(Resources.Load<GameObject>("UI/SystemUI/" + name));
            screen.name = name;
            screen.AddComponent<CodeAccess>();
            SceneManager.MoveGameObjectToScene(screen, scene);
            return screen;
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "RENSAREN.Client.csproj")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }
    }
}
