using System;
using System.IO;
using JalroRix.Core;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol.Core.ServerToClientProtocol;
using TormeTo.Protocol;
using Xunit;

namespace RENSAREN.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageWrittenIsReadBackValueByValue()
        {
            var writer = new MessageWriter();
            writer.writeMessageType(9);
            writer.write_uint32(123456u);
            writer.write_int64(-5L);
            writer.write_String("hello");
            writer.write_WString("grüße ✓");
            writer.write_float64(2.5);
            writer.write_boolean(true);

            MessageReader reader = MessageReader.FromWriter(writer);
            Assert.Equal(9, reader.readMessageType());
            Assert.Equal(123456u, reader.read_uint32());
            Assert.Equal(-5L, reader.read_int64());
            Assert.Equal("hello", reader.read_String());
            Assert.Equal("grüße ✓", reader.read_WString());
            Assert.Equal(2.5, reader.read_float64());
            Assert.True(reader.read_boolean());
        }

        [Fact]
        public void ReaderAndWriterRefuseWhatTheProtocolCannotCarry()
        {
            var writer = new MessageWriter();
            writer.write_uint8(1);
            MessageReader reader = MessageReader.FromWriter(writer);
            reader.read_uint8();
            Assert.Throws<EndOfStreamException>(() => reader.read_uint32());

            Assert.Throws<OverflowException>(() => new MessageWriter().write_String("✓"));
        }

        private class RecordingHandler : ICoreClientEventHandler
        {
            public string Seen = "";
            public void onConnect() { Seen += "connect;"; }
            public void onConnectError() { Seen += "error;"; }
            public void onDisconnect() { Seen += "disconnect;"; }
            public void onSystemMessage(MessageReader msg) { Seen += "message;"; }
            public void onDirectSystemMessage(uint fromServer, MessageReader msg) { Seen += "direct;"; }
            public void onConnectionRejected(string reason) { Seen += "rejected:" + reason + ";"; }
        }

        private static ByteData Framed(MessageWriter message)
        {
            var outer = new MessageWriter();
            outer.write_RawData(message.asRawData());
            return ByteData.FromWriter(outer);
        }

        [Fact]
        public void ServerWelcomeConnectsTheClientAndAForcedDisconnectRejectsIt()
        {
            var handler = new RecordingHandler();
            var client = new CoreClient(handler);
            client.setQueued(true);

            client.onReceive(Framed(ServerSender.simplePrepareWelcome(7, 99, 0)));
            Assert.Equal("", handler.Seen);
            client.fireEvents();
            Assert.Equal("connect;", handler.Seen);
            Assert.Equal(7UL, client.ClientId);

            client.onReceive(Framed(ServerSender.simplePrepareForceDisconnect("full", 1)));
            client.fireEvents();
            Assert.Equal("connect;rejected:full;", handler.Seen);
        }
    }
}
