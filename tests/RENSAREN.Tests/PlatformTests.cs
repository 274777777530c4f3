using System.IO;
using System.Linq;
using Dalvevio.Multiplayer;
using Dalvevio.Platform;
using Xunit;

namespace RENSAREN.Tests
{
    public class PlatformTests
    {
        [Fact]
        public void SavegameIsStoredListedReadBackAndDeleted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "rensaren-saves-" + System.Guid.NewGuid());
            var storage = new FileSavegameStorage(folder);

            storage.Write(new StorageParams { Path = "slot1" }, new MemoryStream(new byte[] { 1, 2, 3 }));

            string listed = Assert.Single(storage.GetAvailableSavegames().Value);
            Assert.EndsWith("slot1.jars", listed);
            using (Stream read = storage.Read(listed).Value)
            {
                var bytes = new MemoryStream();
                read.CopyTo(bytes);
                Assert.Equal(new byte[] { 1, 2, 3 }, bytes.ToArray());
            }
            Assert.NotNull(storage.Read("missing").Error);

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

            Assert.Equal(message.Data.Length + 2, wire.Length);
            Assert.Equal(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID, back.Type);
            Assert.Equal("player-7", back.ReadMessage<string>());

            var empty = new MultiplayerMessage();
            empty.Unserialize(new MultiplayerMessage(MultiplayerMsgType.SEND_MULTIPLAYER_USER_ID).Serialize());
            Assert.Null(empty.Data);
        }
    }
}
