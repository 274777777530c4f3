using System.Collections.Generic;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client;
using RENSAREN.Client.Savegames;
using RENSAREN.Client.Savegames.Encoders;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The campaign's savegames: a component goes out through its delta encoder into a savegame and
    /// comes back into a fresh component; a record missing what its encoder needs ends the load.
    /// A platform error shows its notification under the localization id of the platform the game
    /// runs on. (The campaign's start itself, CampaignUnityLauncher, waits on pending.txt with its
    /// chain.)
    /// </summary>
    public class CampaignStartTests
    {
        [Theory]
        [InlineData(3, true)]
        [InlineData(0, false)]
        public void ComponentComesBackThroughItsDeltaEncoderAndSavegame(int playerId, bool aiControlled)
        {
            var encoder = new DefaultComponentDeltaEncoder<ControlComponent>();
            var saved = new ControlComponent();
            saved.UpdateControlInformation(playerId, aiControlled);
            SavedObject record = encoder.Save(null, new SavegameValueFactory(), null, saved, new ControlComponent());

            var serializer = new SavegameBinarySerializer();
            byte[] bytes = serializer.Serialize(new Savegame { Root = record });
            var loaded = new LoadedObject((Dictionary<string, object>)serializer.Deserialize(bytes, bytes.Length));

            var restored = new ControlComponent();
            restored.UpdateControlInformation(-1, !aiControlled);
            encoder.Load(null, null, null, restored, loaded);

            Assert.Equal(playerId, restored.PlayerId);
            Assert.Equal(aiControlled, restored.IsAIControlled);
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
    }
}
