// Stand-in for Photon's PhotonPeer: a TCP client that connects to the "host:port" it is given,
// sends operations and receives operation responses and events in the framing of
// PhotonProtocol. A background thread reads the socket; Service() hands what arrived (and status
// changes) to the listener on the caller's thread, as Photon does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        private readonly IPhotonPeerListener mListener;
        private readonly Queue<Action> mIncoming = new Queue<Action>();
        private readonly object mSendLock = new object();
        private TcpClient mClient;
        private NetworkStream mStream;
        private volatile bool mConnected;
        private int mGeneration;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            if (listener == null) throw new ArgumentNullException("listener");
            if (protocolType != ConnectionProtocol.Tcp) throw new NotSupportedException("This Photon stand-in speaks TCP only");
            mListener = listener;
            UsedProtocol = protocolType;
        }

        public ConnectionProtocol UsedProtocol { get; private set; }

        public static bool RegisterType(Type customType, byte code, SerializeMethod serializeMethod, DeserializeMethod constructor)
        {
            return PhotonProtocol.RegisterType(customType, code, serializeMethod, constructor);
        }

        /// <summary>
        /// Starts connecting to serverAddress ("host:port") and returns at once; the outcome
        /// arrives as a status change through Service(). False when the address cannot be used or
        /// a connection is already open or opening.
        /// </summary>
        public bool Connect(string serverAddress, string applicationName)
        {
            if (mClient != null)
            {
                Enqueue(() => mListener.DebugReturn(DebugLevel.WARNING, "Connect() called while connected or connecting"));
                return false;
            }
            string host;
            int port;
            if (!TryParseAddress(serverAddress, out host, out port))
            {
                Enqueue(() => mListener.DebugReturn(DebugLevel.ERROR, "Invalid server address: " + serverAddress));
                return false;
            }
            var client = new TcpClient { NoDelay = true };
            mClient = client;
            int generation = Interlocked.Increment(ref mGeneration);
            var thread = new Thread(() => Run(client, host, port, applicationName ?? string.Empty, generation))
            {
                IsBackground = true,
                Name = "PhotonPeer " + serverAddress
            };
            thread.Start();
            return true;
        }

        private static bool TryParseAddress(string address, out string host, out int port)
        {
            host = null;
            port = 0;
            if (string.IsNullOrEmpty(address)) return false;
            int colon = address.LastIndexOf(':');
            if (colon <= 0) return false;
            host = address.Substring(0, colon).Trim('[', ']');
            return int.TryParse(address.Substring(colon + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out port) && port > 0 && port < 65536;
        }

        private void Run(TcpClient client, string host, int port, string applicationName, int generation)
        {
            NetworkStream stream;
            try
            {
                client.Connect(host, port);
                stream = client.GetStream();
                lock (mSendLock)
                {
                    mStream = stream;
                    PhotonProtocol.WriteFrame(stream, PhotonProtocol.InitKind, PhotonProtocol.EncodeString(applicationName));
                }
                mConnected = true;
                Enqueue(() => mListener.OnStatusChanged(StatusCode.Connect));
            }
            catch (Exception exception)
            {
                Enqueue(() => mListener.DebugReturn(DebugLevel.ERROR, "Connect failed: " + exception.Message));
                Enqueue(() => mListener.OnStatusChanged(StatusCode.ExceptionOnConnect));
                Close(client, generation, false);
                return;
            }

            bool byServer = true;
            try
            {
                byte kind;
                byte[] body;
                while (PhotonProtocol.ReadFrame(stream, out kind, out body))
                {
                    switch (kind)
                    {
                        case PhotonProtocol.OperationResponseKind:
                            OperationResponse response = PhotonProtocol.DecodeOperationResponse(body);
                            Enqueue(() => mListener.OnOperationResponse(response));
                            break;
                        case PhotonProtocol.EventKind:
                            EventData eventData = PhotonProtocol.DecodeEvent(body);
                            Enqueue(() => mListener.OnEvent(eventData));
                            break;
                        default:
                            byte unknown = kind;
                            Enqueue(() => mListener.DebugReturn(DebugLevel.WARNING, "Ignored a frame of unknown kind " + unknown));
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // A socket closed by Disconnect() also ends up here; only other failures are told.
                if (generation == Volatile.Read(ref mGeneration) && mConnected)
                {
                    string message = exception.Message;
                    Enqueue(() => mListener.DebugReturn(DebugLevel.ERROR, "Receiving failed: " + message));
                }
                else
                {
                    byServer = false;
                }
            }
            Close(client, generation, byServer);
        }

        private void Close(TcpClient client, int generation, bool tellListener)
        {
            bool wasConnected;
            lock (mSendLock)
            {
                if (generation != mGeneration) return;
                wasConnected = mConnected;
                mConnected = false;
                mStream = null;
                mClient = null;
            }
            client.Close();
            if (tellListener && wasConnected) Enqueue(() => mListener.OnStatusChanged(StatusCode.Disconnect));
        }

        /// <summary>
        /// Sends an operation; false when not connected or when sending failed.
        /// </summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            byte[] body = PhotonProtocol.EncodeOperationRequest(customOpCode, customOpParameters);
            lock (mSendLock)
            {
                if (!mConnected || mStream == null)
                {
                    Enqueue(() => mListener.DebugReturn(DebugLevel.ERROR, "OpCustom " + customOpCode + " while not connected"));
                    return false;
                }
                try
                {
                    // The frame is written at once, and sendReliable is ignored. Photon's own peer
                    // queues operations and only sends them on Service() or
                    // SendOutgoingCommands().
                    PhotonProtocol.WriteFrame(mStream, PhotonProtocol.OperationRequestKind, body);
                    return true;
                }
                catch (IOException exception)
                {
                    Enqueue(() => mListener.DebugReturn(DebugLevel.ERROR, "Sending failed: " + exception.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Hands everything that arrived since the last call to the listener.
        /// </summary>
        public void Service()
        {
            while (true)
            {
                Action next;
                lock (mIncoming)
                {
                    if (mIncoming.Count == 0) return;
                    next = mIncoming.Dequeue();
                }
                next();
            }
        }

        public void Disconnect()
        {
            TcpClient client;
            bool wasConnected;
            lock (mSendLock)
            {
                client = mClient;
                wasConnected = mConnected;
                mConnected = false;
                mStream = null;
                mClient = null;
                Interlocked.Increment(ref mGeneration);
            }
            if (client == null) return;
            client.Close();
            if (wasConnected) Enqueue(() => mListener.OnStatusChanged(StatusCode.Disconnect));
        }

        private void Enqueue(Action action)
        {
            lock (mIncoming) mIncoming.Enqueue(action);
        }
    }
}
