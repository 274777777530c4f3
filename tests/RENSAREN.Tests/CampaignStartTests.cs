using System;
using System.Collections.Generic;
using System.Threading;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client;
using RENSAREN.Client.RuntimePlatforms;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Encoders;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Core.Compatibility.Logging;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's savegames: a component goes out through its delta encoder into a savegame and
    /// comes back into a fresh component; a record missing what its encoder needs ends the load.
    /// A platform error shows its notification under the localization id of the platform the game
    /// runs on. A start without static data (the test run's stand-in folder ships none) logs the
    /// loader's error and goes on. (The configuration is read through the campaign's own loader in
    /// CampaignLauncherTests' starts of CampaignUnityLauncher.)
    /// </summary>
    [Collection("Engine")]
    public class CampaignStartTests
    {
        [Fact]
        public void ComponentComesBackThroughItsDeltaEncoderAndSavegame()
        {
            var encoder = new DefaultComponentDeltaEncoder<ControlComponent>();
            var saved = new ControlComponent();
            saved.UpdateControlInformation(3, true);
            SavedObject record = encoder.Save(null, new SavegameValueFactory(), null, saved, new ControlComponent());

            var serializer = new SavegameBinarySerializer();
            byte[] bytes = serializer.Serialize(new Savegame { Root = record });
            var loaded = new LoadedObject((Dictionary<string, object>)serializer.Deserialize(bytes, bytes.Length));

            var restored = new ControlComponent();
            restored.UpdateControlInformation(-1, false);
            encoder.Load(null, null, null, restored, loaded);

            Assert.Equal(3, restored.PlayerId);
            Assert.True(restored.IsAIControlled);
        }

        [Fact]
        public void TeamRecordWithoutItsIdEndsTheLoad()
        {
            var loaded = new LoadedObject(new Dictionary<string, object>());

            Assert.Throws<LoadGameException>(() => new TeamComponentDeltaEncoder().Load(null, null, null, new TeamComponent(), loaded));
        }

        [Fact]
        public void PlatformErrorsAreShownUnderTheirPlatformsIds()
        {
            PlatformErrorMessages.Init("PS4");

            Assert.Equal("PS4.Profile.SignOut", PlatformErrorMessages.GetLocalizationId(PlatformError.SignOut));
            Assert.Equal("Storage.StorageCreationError", PlatformErrorMessages.GetLocalizationId(PlatformError.StorageCreationError));
            Assert.Equal("", PlatformErrorMessages.GetLocalizationId(PlatformError.NoError));
        }

        [Fact]
        public void MissingStaticDataIsLoggedAndTheStartGoesOn()
        {
            var log = new ErrorLog();
            ILogger previous = Logger.Default;
            Logger.Default = log;
            try
            {
                using (var loaded = new ManualResetEventSlim())
                {
                    new RENSAREN.Client.RuntimePlatforms.RuntimePlatformFactory(null, new RENSAREN.Client.ResourceLoading.ApplicationEnvironment()).CreatePlatform()
                        .InitializeStaticData(loaded.Set);

                    Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
                }
                Assert.Contains(log.Errors, e => e.Contains("ParallelStaticDataLoader") && e.Contains("index.json"));
            }
            finally
            {
                Logger.Default = previous;
            }
        }

        private sealed class ErrorLog : ALogger
        {
            public readonly List<string> Errors = new List<string>();
            public ErrorLog() { IsEnabled = true; }
            public override void Error(LogMessage message) { lock (Errors) Errors.Add(message.ToString()); }
            public override void Warning(LogMessage message) { }
            public override void Info(LogMessage message) { }
            public override void Debug(LogMessage message) { }
            public override void Fatal(LogMessage message) { }
        }
    }
}
