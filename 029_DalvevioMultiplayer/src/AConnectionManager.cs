/*
 * Base for multiplayer connection handling: it keeps the list of live connections, records whether
 * this side is host or client, and routes messages both ways. Derived classes supply the transport
 * and HostConnection; they call InitHost or InitClient, then AddConnection, RemoveConnection and
 * FireConnectionFailed as peers come and go, and ProcessReceivedData with incoming bytes. Outgoing
 * messages are serialized here and passed to Connection.SendPackage. Incoming data is rebuilt into
 * a MultiplayerMessage, stamped with its sender and handed to OnNetworkMessage, which forwards it
 * to the message callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.Multiplayer
{
    public abstract class AConnectionManager : IDisposable
    {
        protected const string LOG_TAG = "ConnectionManager";

        public delegate void ConnectionAddedDelegate(Connection connection);

        public delegate void ConnectionFailedDelegate(Connection connection);

        public delegate void ConnectionRemovedDelegate(Connection connection);

        protected readonly ConnectionConfiguration mConfiguration;
        /// <summary>
        /// The three list-change callbacks may be null and are then skipped; only the message
        /// callback has no default in the constructor.
        /// </summary>
        private readonly ConnectionAddedDelegate mConnectionAdded;
        private readonly ConnectionRemovedDelegate mConnectionRemoved;
        private readonly ConnectionFailedDelegate mConnectionFailed;
        private readonly MultiplayerMessageDelegate mMultiplayerMessage;
        protected readonly MultiplayerUserId mMultiplayerUserId;
        public readonly List<Connection> Connections = new List<Connection>();

        protected AConnectionManager(ConnectionConfiguration configuration, MultiplayerUserId multiplayerUserId,
            MultiplayerMessageDelegate multiplayerMessage, ConnectionAddedDelegate connectionAdded = null,
            ConnectionRemovedDelegate connectionRemoved = null, ConnectionFailedDelegate connectionFailed = null)
        {
            mConfiguration = configuration;
            mMultiplayerUserId = multiplayerUserId;
            mMultiplayerMessage = multiplayerMessage;
            mConnectionAdded = connectionAdded;
            mConnectionRemoved = connectionRemoved;
            mConnectionFailed = connectionFailed;
        }

        public abstract Connection HostConnection { get; }

        public bool IsHost { get; protected set; }
        public bool IsInitialized { get; protected set; }

        public int ConnectionCount
        {
            get { return Connections.Count; }
        }

        /// <summary>
        /// Each connection is disposed and the list emptied, but mConnectionRemoved is not raised
        /// for them, unlike RemoveConnection.
        /// </summary>
        public virtual void Dispose()
        {
            Logger.Debug.Info(string.Format("[{0}] AConnectionManager.Dispose()", LOG_TAG));

            foreach (var connection in Connections)
                connection.Dispose();

            Connections.Clear();
        }

        /// <summary>
        /// Virtual so a derived class can start its transport first; this base version always
        /// reports success.
        /// </summary>
        public virtual bool InitHost()
        {
            IsInitialized = true;
            IsHost = true;

            return true;
        }

        protected void InitClient()
        {
            IsInitialized = true;
            IsHost = false;
        }

        /// <summary>
        /// When HostConnection is null the message is dropped without logging.
        /// </summary>
        public void SendToHost(MultiplayerMessage msg)
        {
            if (HostConnection != null)
                SendTo(HostConnection, msg);
        }

        public void SendToAll(MultiplayerMessage msg)
        {
            SendTo(Connections, msg);
        }

        public void SendTo(Connection connection, MultiplayerMessage msg)
        {
            // A failed send is only logged, so callers get no result to react to.
            var bytes = msg.Serialize();

            if (!connection.SendPackage(bytes))
                Logger.Default.Error(string.Format("[{0}] SendPacket {1} to connection {2} failed",
                    LOG_TAG, msg.Type, connection));
        }

        /// <summary>
        /// Serializes once and reuses the same bytes for every connection; one failure is logged
        /// and the loop goes on.
        /// </summary>
        public void SendTo(List<Connection> connections, MultiplayerMessage msg)
        {
            var bytes = msg.Serialize();

            foreach (var connection in connections)
                if (!connection.SendPackage(bytes))
                    Logger.Default.Error(string.Format("[{0}] SendPacket {1} to connection {2} failed",
                        LOG_TAG, msg.Type, connection));
        }

        /// <summary>
        /// Duplicates are not checked, so adding the same connection twice lists it twice and
        /// raises the added callback twice.
        /// </summary>
        protected void AddConnection(Connection connection)
        {
            Logger.Debug.Info(string.Format("[{0}] AddConnection {1}", LOG_TAG, connection));
            Connections.Add(connection);
            mConnectionAdded?.Invoke(connection);
        }

        protected void RemoveConnection(Connection connection)
        {
            // Unknown connections are ignored, so the removed callback fires only for one actually
            // in the list.
            if (Connections.Contains(connection))
            {
                Logger.Debug.Info(string.Format("[{0}] RemoveConnection {1}", LOG_TAG, connection));
                Connections.Remove(connection);
                mConnectionRemoved?.Invoke(connection);
            }
        }

        /// <summary>
        /// Disposes the connection even when it was not in the list; null is allowed because
        /// RemoveConnection finds no match for it.
        /// </summary>
        public void Disconnect(Connection connection)
        {
            RemoveConnection(connection);

            if (connection != null)
                connection.Dispose();
        }

        protected void FireConnectionFailed(Connection connection)
        {
            mConnectionFailed?.Invoke(connection);
        }

        public Connection GetConnection(MultiplayerUserId multiplayerUserId)
        {
            // Returns the first match by ==, or null when no connection has that user id.
            return Connections.Find(x => x.MultiplayerUserId == multiplayerUserId);
        }

        protected void ProcessReceivedData(Connection connection, byte[] data)
        {
            using (new MemoryStream(data))
            {
                var msg = new MultiplayerMessage();
                msg.Unserialize(data);
                // Sender is set after Unserialize, so handlers can reply through msg.Sender with
                // SendTo.
                msg.Sender = connection;
                OnNetworkMessage(msg);
            }
        }

        /// <summary>
        /// Override to inspect messages before or instead of passing them to the message callback.
        /// </summary>
        protected virtual void OnNetworkMessage(MultiplayerMessage msg)
        {
            mMultiplayerMessage?.Invoke(msg);
        }
    }
}
