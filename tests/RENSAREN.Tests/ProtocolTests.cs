/*
 * Tests the client networking stack. It checks MessageWriter and MessageReader round trips and
 * their limits, CoreClient's queued handling of welcome and forced-disconnect frames, and how
 * APClient holds a field event until its entity is introduced. It also checks reconnecting over a
 * real loopback socket and a TeltaTro connect that is refused. Tests that open sockets bind a
 * TcpListener to port 0 so the system picks a free port. The handlers append one token per
 * callback, so a single Equal checks both the order and the count of events.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using JalroRix;
using JalroRix.Core;
using JalroRix.Designed;
using TormeTo.Designed;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol.Core.ServerToClientProtocol;
using TormeTo.Protocol;
using TeltaTro.Client;
using Xunit;

namespace RENSAREN.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void MessageWrittenIsReadBackValueByValue()
        {
            // Each value must be read back in the same order and with the matching read method.
            // The WString carries non-ASCII text that write_String refuses, as the next test
            // shows.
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
            // The single byte has already been consumed, so a four-byte read runs past the end and
            // must throw.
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

        /// <summary>
        /// Wraps the message as raw data inside an outer writer, giving the shape that onReceive
        /// expects.
        /// </summary>
        private static ByteData Framed(MessageWriter message)
        {
            var outer = new MessageWriter();
            outer.write_RawData(message.asRawData());
            return ByteData.FromWriter(outer);
        }

        private class FieldRecorder : ISharedEntityEvents
        {
            public string Seen = "";
            /// <summary>
            /// Reads one int32 from the payload, so a record like "1:7;" proves that both the field
            /// id and its value arrived.
            /// </summary>
            public void onCallField(ushort fieldId, MessageReader reader) { Seen += fieldId + ":" + reader.read_int32() + ";"; }
            public MessageWriter getDataState() { return new MessageWriter(); }
            public string getPKValue() { return ""; }
            public MessageWriter getFullDataState() { return new MessageWriter(); }
            public MessageWriter getReferenceState() { return new MessageWriter(); }
            public void onRoundMove(int CurrentRound) { }
        }

        // Binds every introduced entity to one field recorder, as the designed client binds its objects.
        private class ClientHandler : IAPClientEventHandler
        {
            public readonly FieldRecorder Entity = new FieldRecorder();
            public void onConnect(ulong entityId) { }
            public void onConnectAfterSwitch(ulong entityId) { }
            public void onConnectError() { }
            public void onConnectionRejected(string Reason__) { }
            public void onDisconnect() { }
            public void onIntroduceSharedSubEntity(ulong Entity__, int subId, ushort Type__, MessageReader reader) { }
            public void onIntroduceSharedEntity(ulong Entity__, ushort Type__, MessageReader reader)
            {
                // Creating the shared entity inside the introduce callback, with the recorder as
                // its handler, gives the client a target for the field event it held back.
                APClient.getInstance().createSharedEntity(Entity__, Type__).setDesignedHandler(Entity);
            }
            public void onIntroduceSimpleEntity(ulong Entity__, ushort Type__, MessageReader reader) { }
            public void onReconnect() { }
        }

        // Reads from the server side until the given number of NUL-terminated frames arrived.
        private static string ReadFrames(Socket socket, int frames)
        {
            var text = new StringBuilder();
            var buffer = new byte[1024];
            // Once n NUL terminators have arrived, Split yields n+1 pieces: "XML\0x\0" gives
            // three, which ends a two-frame wait. A read of 0 means the peer closed. The caller's
            // ReceiveTimeout makes Receive throw instead of hanging.
            while (text.ToString().Split('\0').Length <= frames)
            {
                int read = socket.Receive(buffer);
                if (read == 0) break;
                text.Append(Encoding.ASCII.GetString(buffer, 0, read));
            }
            return text.ToString();
        }

        [Fact]
        public void AFieldEventForAnEntityNotYetIntroducedIsDeliveredOnceItIs()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new APClient(1);
            var handler = new ClientHandler();
            try
            {
                client.getDef().addEntityType(5, new DesignedEntityType(5, 2, "Counter"));
                client.Start("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, handler);
                var field = new MessageWriter();
                field.write_int32(7);

                // Entity 42 is unknown here, so nothing reaches the recorder yet. After the
                // introduction the held event is delivered with field 1 and value 7.
                client.onSharedFieldEvent(42, 1, field.asRawData());
                Assert.Equal("", handler.Entity.Seen);
                client.onIntroduceSharedEntity(42, 5, new MessageWriter().asRawData());
                Assert.Equal("1:7;", handler.Entity.Seen);
            }
            finally
            {
                client.Stop();
                listener.Stop();
            }
        }

        [Fact]
        public void AReconnectWhileConnectedClosesTheOldSocketAndGreetsTheServerOnANewOne()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new APClient(1);
            try
            {
                client.Start("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port, new ClientHandler());
                using (Socket first = listener.AcceptSocket())
                {
                    first.ReceiveTimeout = 2000;
                    // Waits for the first two frames of the greeting, which must begin with the
                    // "XML" frame.
                    Assert.StartsWith("XML\0", ReadFrames(first, 2));

                    client.Reconnect();
                    using (Socket second = listener.AcceptSocket())
                    {
                        second.ReceiveTimeout = 2000;
                        // Receive returning 0 shows that the client closed the first socket when
                        // it reconnected.
                        Assert.Equal(0, first.Receive(new byte[16]));
                        string greeting = ReadFrames(second, 2);
                        Assert.StartsWith("XML\0", greeting);
                        // Two frames plus the empty tail after the last NUL give 3 pieces, so the
                        // greeting on the new socket is not sent twice.
                        Assert.Equal(3, greeting.Split('\0').Length);
                    }
                }
            }
            finally
            {
                // Stopping the client and listener in finally releases the socket and port even
                // when an assertion fails.
                client.Stop();
                listener.Stop();
            }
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
            // The first argument of simplePrepareWelcome becomes the client's ClientId.
            Assert.Equal(7UL, client.ClientId);

            client.onReceive(Framed(ServerSender.simplePrepareForceDisconnect("full", 1)));
            client.fireEvents();
            // The forced disconnect reaches the handler as a rejection carrying the reason "full",
            // and no disconnect token is recorded.
            Assert.Equal("connect;rejected:full;", handler.Seen);
        }

        [Fact]
        public void ATeltaTroConnectThatTheServerRefusesFailsThePromise()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop(); // nobody listens on the port any more, so connecting is refused
            using (var factory = new TeltaTroClientFactory())
            {
                var connected = factory.Connect("127.0.0.1:" + port, null);
                // Update is what lets the connect promise complete, so the loop pumps it up to 200
                // times with 10 ms sleeps, about two seconds, before checking.
                for (int pump = 0; pump < 200 && !connected.IsCompleted; pump++)
                {
                    Thread.Sleep(10);
                    factory.Update();
                }
                Assert.True(connected.IsCompleted);
                Assert.NotNull(connected.Exception);
            }
        }
    }
}
