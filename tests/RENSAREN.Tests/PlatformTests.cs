/*
 * Exercises the platform layer from four sides: a file-backed savegame store is written, listed,
 * read and deleted in a fresh temp folder; a multiplayer message is serialized and read back; and
 * two lobby tests bring up the multiplayer manager on a platform built over a minimal application
 * stub, calling platform.Update to move lobby creation along. The lobby tests share process-wide
 * Steam state, so the class joins the Engine collection, whose tests xUnit never runs in parallel.
 * One test also resets and later restores a private static flag by reflection.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using Dalvevio.Core.Compatibility.Promises;
using Xunit;

namespace RENSAREN.Tests
{
    // The lobby test signs in to Steam, which CampaignLauncherTests' starts sign out of.
    [Collection("Engine")]
    public class PlatformTests
    {
        [Fact]
        public void SavegameIsStoredListedReadBackAndDeleted()
        {
            // The GUID suffix gives every run its own empty folder, which the final line deletes
            // recursively, though only when every assertion before it has passed.
            string folder = Path.Combine(Path.GetTempPath(), "rensaren-saves-" + System.Guid.NewGuid());
            var storage = new FileSavegameStorage(folder);

            // Only the slot name is given; the listing below shows the store adds a .jars
            // extension to it.
            storage.Write(new StorageParams { Path = "slot1" }, new MemoryStream(new byte[] { 1, 2, 3 }));

            // Assert.Single fails unless exactly one save is listed, so this relies on the folder
            // starting empty; the listed entry is what Read is then given.
            string listed = Assert.Single(storage.GetAvailableSavegames().Value);
            Assert.EndsWith("slot1.jars", listed);
            using (Stream read = storage.Read(listed).Value)
            {
                var bytes = new MemoryStream();
                read.CopyTo(bytes);
                Assert.Equal(new byte[] { 1, 2, 3 }, bytes.ToArray());
            }
            // An absent save is reported through the result's Error instead of an exception.
            Assert.NotNull(storage.Read("missing").Error);

            // Delete and Exists take the bare slot name, while Read above was given the listed
            // entry.
            storage.Delete("slot1");
            Assert.False(storage.Exists("slot1"));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void MultiplayerMessageKeepsItsTypeAndPayloadOnTheWire()
        {
            var message = new MultiplayerMessage(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID);
            message.WriteMessage("player-7");

            byte[] wire = message.Serialize();
            var back = new MultiplayerMessage();
            back.Unserialize(wire);

            // The wire form is the payload plus two bytes, and those two bytes are all that carry
            // the type back: a 10-byte payload gives a 12-byte wire.
            Assert.Equal(message.Data.Length + 2, wire.Length);
            Assert.Equal(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID, back.Type);
            Assert.Equal("player-7", back.ReadMessage<string>());

            // A message with a type but no payload serializes to its header alone, and reading
            // that back leaves Data null rather than an empty array.
            var empty = new MultiplayerMessage();
            empty.Unserialize(new MultiplayerMessage(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID).Serialize());
            Assert.Null(empty.Data);
        }

        /// <summary>
        /// Time stays at zero and coroutines are dropped, while ExecuteNextFrame runs its action at
        /// once, so work the platform defers to the next frame happens inside the call that
        /// deferred it.
        /// </summary>
        private sealed class TestApplication : IApplication
        {
            public bool IsLoading { get; set; }
            public float Time => 0f;
            public string StreamingAssetsPath => Path.GetTempPath();
            public void QuitGame() { }
            public void StartCoroutine(System.Collections.IEnumerator routine) { }
            public void ExecuteNextFrame(System.Action action) => action();
        }

        // Leaving the lobby cancels a running search for a second player; the search switch turned
        // off after that finds no search left to cancel.
        [Fact]
        public void StoppingMatchmakingAfterAResetCancelledItLeavesTheManagerReady()
        {
            // Steam comes up once a process; the flag that says so is put back afterwards for the
            // other lobby test.
            var steamEverUp = typeof(SteamManager).GetField("s_EverInialized", BindingFlags.NonPublic | BindingFlags.Static);
            // The prior value is kept so the finally block can put it back whatever the outcome.
            object wasUp = steamEverUp.GetValue(null);
            // With the flag cleared, this platform brings Steam up again even if an earlier test
            // already did.
            steamEverUp.SetValue(null, false);
            // The stub user id is set before the platform is constructed; the other lobby test
            // sets the same value.
            System.Environment.SetEnvironmentVariable("STEAMWORKS_STUB_USER_ID", "76561190000000001");
            var platform = new Dalvevio.Platform.Platform(new TestApplication());
            try
            {
                var manager = new MultiplayerManager(platform, new UpdateDispatcher(false));
                manager.Initialize();
                manager.CreateLobby();
                // One update is pumped before matchmaking starts, so the lobby creation has been
                // run through first.
                platform.Update(new DeltaTime(0.1f, 0.1f));
                MatchmakingResult? result = null;
                // The Then callback records the outcome; result stays null until the promise
                // settles.
                manager.StartMatchmaking().Then(promise => result = promise.Value);

                // Reset comes first and cancels the running search, so the StopMatchmaking after
                // it finds none left; the asserts check that this second call leaves the state at
                // Initialized.
                manager.Reset("lobby left");
                manager.StopMatchmaking();

                // No update runs after Reset, so the cancellation must have settled the promise
                // during the Reset call itself.
                Assert.Equal(MatchmakingResult.Canceled, result);
                Assert.Equal(MultiplayerState.Initialized, manager.CurrentState);
            }
            finally
            {
                // The platform is disposed before the flag is restored.
                platform.Dispose();
                steamEverUp.SetValue(null, wasUp);
            }
        }

        [Fact]
        public void LobbyMembersReadyStateFollowsSetUserReady()
        {
            System.Environment.SetEnvironmentVariable("STEAMWORKS_STUB_USER_ID", "76561190000000001");
            var platform = new Dalvevio.Platform.Platform(new TestApplication());
            var manager = new MultiplayerManager(platform, new UpdateDispatcher(false));
            manager.Initialize();
            Assert.Equal(MultiplayerState.Initialized, manager.CurrentState);

            Lobby entered = null;
            manager.CreateLobby().Then(promise => entered = promise.Value);
            // entered is asserted only after one update has pumped the lobby creation through.
            platform.Update(new DeltaTime(0.1f, 0.1f));
            Assert.NotNull(entered);
            // The new lobby holds just the local user, who starts not ready.
            Assert.False(Assert.Single(entered.Members).IsReady);

            // The change shows on the same member object at once, with no further platform update.
            manager.SetUserReady(true);
            Assert.True(Assert.Single(entered.Members).IsReady);
            manager.SetUserReady(false);
            Assert.False(Assert.Single(entered.Members).IsReady);
        }
    }
}
