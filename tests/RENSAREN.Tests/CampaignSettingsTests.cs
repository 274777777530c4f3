using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RENSAREN.Client;
using RENSAREN.Client.Achievements;
using RENSAREN.Client.Settings;
using UnityEngine;
using Xunit;
using static RENSAREN.Tests.CampaignLauncherTests;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's system layer as CampaignUnityLauncher builds it, on the shipped data: the
    /// settings are loaded and saved on each start (the second reads the first's file) and reset to
    /// their defaults, and the static data's completion comes back on the frames' thread. The
    /// achievements' platform ids, as the campaign layer's achievement system makes them.
    /// </summary>
    [Collection("Engine")]
    public class CampaignSettingsTests
    {
        [Fact]
        public void SettingsAreLoadedAndSavedOnEveryStart()
        {
            string home = Path.Combine(Path.GetTempPath(), "CampaignSettingsTests-" + Guid.NewGuid().ToString("N"));
            try
            {
                using (var first = new CampaignStart(false, home: home))
                {
                    // Both starts on a windowed screen, whose window mode the settings take (the
                    // saved one is for Windows only).
                    Screen.fullScreen = false;
                    first.RunUntil(() => first.SystemLayer?.SystemUIViewModel != null);
                    var audio = first.SystemLayer.SystemUIViewModel.SettingsViewModel.AudioSettingsViewModel;
                    // The options' reset after a change gives back the default, which the change left
                    // as it was.
                    audio.SetMasterVolume(0.5f);
                    audio.Apply(true);
                    audio.RestoreDefault();
                    Assert.Equal(1f, first.SystemLayer.SettingsSystem.Settings.AudioSettings.MasterVolume.Value);
                    audio.SetMasterVolume(0.25f);
                    audio.Apply(true);
                }
                using (var second = new CampaignStart(false, home: home))
                {
                    Screen.fullScreen = false;
                    second.RunUntil(() => second.SystemLayer?.SystemUIViewModel != null);

                    SettingsScriptableObject settings = second.SystemLayer.SettingsSystem.Settings;
                    Assert.Equal(0.25f, settings.AudioSettings.MasterVolume.Value);
                    Assert.Equal(WindowModeDefinition.DefinitionType.Windowed, settings.VideoSettings.WindowMode.Value);
                    Assert.NotEmpty(settings.GameplaySettings.AvailableVoiceLanguages);
                }
            }
            finally
            {
                if (Directory.Exists(home)) Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// On Windows the saved window mode is kept on the next start, whatever the screen's state.
        /// </summary>
        [Fact]
        public void TheSavedWindowModeIsKeptOnWindows()
        {
            string home = Path.Combine(Path.GetTempPath(), "CampaignSettingsTests-" + Guid.NewGuid().ToString("N"));
            Application.platform = RuntimePlatform.WindowsPlayer;
            try
            {
                using (var first = new CampaignStart(false, home: home))
                {
                    Screen.fullScreen = false;
                    first.RunUntil(() => first.SystemLayer?.SystemUIViewModel != null);
                }
                using (var second = new CampaignStart(false, home: home))
                {
                    Screen.fullScreen = true;
                    second.RunUntil(() => second.SystemLayer?.SystemUIViewModel != null);
                    Assert.Equal(WindowModeDefinition.DefinitionType.Windowed, second.SystemLayer.SettingsSystem.Settings.VideoSettings.WindowMode.Value);
                }
            }
            finally
            {
                Application.platform = RuntimePlatform.LinuxPlayer;
                if (Directory.Exists(home)) Directory.Delete(home, true);
            }
        }

        /// <summary>
        /// A system language with no voice of the game's (Dutch) starts with the default voice,
        /// English.
        /// </summary>
        [Fact]
        public void ASystemLanguageWithoutAVoiceStartsWithTheEnglishVoice()
        {
            Application.systemLanguage = SystemLanguage.Dutch;
            try
            {
                using (var start = new CampaignStart(false))
                {
                    start.RunUntil(() => start.SystemLayer?.SystemUIViewModel != null);
                    Assert.Equal(new[] { LanguageDefinition.DefinitionType.English },
                        start.SystemLayer.SettingsSystem.Settings.GameplaySettings.AvailableVoiceLanguages.Select(l => l.Type));
                }
            }
            finally { Application.systemLanguage = SystemLanguage.English; }
        }

        [Fact]
        public void TheStaticDataArrivesOnTheFramesThread()
        {
            using (var start = new CampaignStart(false))
            {
                int framesThread = Environment.CurrentManagedThreadId, staticDataThread = 0;
                bool watching = false;
                start.RunUntil(() =>
                {
                    // The view model is there from the frame the settings are loaded in; the static
                    // data, loaded on another thread from that frame on, can come back no sooner.
                    if (start.SystemLayer?.SystemUIViewModel != null && !watching)
                    {
                        watching = true;
                        start.SystemLayer.SystemUIViewModel.StaticDataLoaded.ValueChanged += loaded => staticDataThread = Environment.CurrentManagedThreadId;
                    }
                    return staticDataThread != 0;
                });

                Assert.Equal(framesThread, staticDataThread);
            }
        }

        /// <summary>
        /// All 33 achievements and Mercenary, as the achievement system of the main menu's campaign
        /// layer makes them with Steam signed in (so the achievement storage is enabled): on Steam
        /// they take the places 0 to 33 of the list, on PS4 1 to 33 (Mercenary has none there), on
        /// Xbox One 7 to 40.
        /// </summary>
        [Fact]
        public void EachAchievementHasItsOwnIdOnEachPlatform()
        {
            using (var start = new CampaignStart(false, steamUser: "76561190000000001"))
            {
                start.RunUntil(() => start.SystemLayer?.SystemUIViewModel?.SplashScreen.ShowContinueText.Value == true);
                start.SystemLayer.SystemUIViewModel.SplashScreen.Continue();
                start.RunUntil(() => start.Log.Any(l => l.Contains("LoadUserInterfaceScene(): MainMenuUI")));
                ICampaignLayer layer = start.LauncherField<IProfileLayer>("mProfileLayer").MainMenuManager.CampaignLayer;
                layer.Instantiate();

                object system = Field(layer, "mAchievementSystem");
                List<AnAchievement> achievements = ((List<AnAchievement>)Field(system, "mAchievements")).Append((AnAchievement)Field(system, "mMercenaryAchievement")).ToList();
                Assert.Equal(34, achievements.Count);
                Assert.Equal(Enumerable.Range(0, 34), achievements.Select(a => a.SteamAchievementId).OrderBy(id => id));
                Assert.Equal(new[] { -1 }.Concat(Enumerable.Range(1, 33)), achievements.Select(a => a.Ps4AchievementId).OrderBy(id => id));
                Assert.Equal(Enumerable.Range(7, 34), achievements.Select(a => a.XboxOneAchievementId).OrderBy(id => id));
            }
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
