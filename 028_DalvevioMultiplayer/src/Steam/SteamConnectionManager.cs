/*
 * Routes multiplayer traffic between this process and remote peers over Steam P2P networking, with
 * the host reached in one of two ways. In host mode, the host is this process itself, reached
 * through an in-process LocalConnection. In client mode, the host is a SteamConnection for the
 * host's Steam ID, and a LocalConnection is kept alongside it. Update must be called repeatedly:
 * it drains the local queue, reads every waiting P2P packet, and creates a connection (answered
 * with a Hello) for any sender it does not know. It hands all received bytes to
 * ProcessReceivedData and then disconnects and removes Steam sessions that are neither connecting
 * nor active. The two Steam callbacks are created in the constructor and kept in fields for the
 * manager's lifetime.
 */
namespace Dalvevio.Multiplayer.Steam
{
    using System.Collections.Generic;

    using global::RENSAREN.Core.Compatibility.Logging;

    using Steamworks;

    /// <summary>
    /// Class <c>SteamConnectionManager</c> handles the communication between other clients and game host in lobby and session.
    /// </summary>
    public class SteamConnectionManager : AConnectionManager
    {
        #region Fields

        /// <summary>
        /// The steam id from host (client only)
        /// </summary>
        private CSteamID mHostSteamId;

        /// <summary>
        /// Callback from steamworks class <c>Callback</c>, <c>P2PSessionConnectFail_t</c> is the type of the callback to be registered by name, accessed by
        /// NATs see steam documentation for more info
        /// </summary>
        private Callback<P2PSessionConnectFail_t> mP2PSessionConnectFail;

        /// <summary>
        /// Callback from steamworks class <c>Callback</c>, <c>P2PSessionRequest_t</c> is the type of the callback to be registered by name, accessed by opposing
        /// NATs see steam documentation for more info
        /// </summary>
        private Callback<P2PSessionRequest_t> mP2PSessionRequest;

        /// <summary>
        /// Host connection object (either <c>LocalConnection</c> from host or another <c>SteamConnection</c>)
        /// </summary>
        private Connection mHostConnection;

        /// <summary>
        /// Local Connection for inter process communication between host instance and client instance
        /// </summary>
        private LocalConnection mLocalConnection;
        #endregion
        #region Properties

        /// <summary>
        /// Overriding HostConnection for other way of creation and communication
        /// </summary>
        public override Connection HostConnection => mHostConnection;
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SteamConnectionManager" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="multiplayerUserId">The multiplayer user identifier.</param>
        /// <param name="multiplayerMessageReceived">The multiplayer message delegate.</param>
        /// <param name="connectionAdded">The connection added delegate.</param>
        /// <param name="connectionRemoved">The connection removed delegate.</param>
        public SteamConnectionManager(
            ConnectionConfiguration configuration,
            MultiplayerUserId multiplayerUserId,
            MultiplayerMessageDelegate multiplayerMessageReceived,
            ConnectionAddedDelegate connectionAdded,
            ConnectionRemovedDelegate connectionRemoved)
            : base(
                configuration,
                multiplayerUserId,
                multiplayerMessageReceived,
                connectionAdded,
                connectionRemoved,
                null)
        {
            // Both callback handles are stored in fields so the registrations stay referenced as
            // long as this manager exists; incoming session requests and failures are then routed
            // to the two handlers below.
            this.mP2PSessionRequest = Callback<P2PSessionRequest_t>.Create(this.OnP2PSessionRequest);
            this.mP2PSessionConnectFail = Callback<P2PSessionConnectFail_t>.Create(this.OnP2PSessionConnectFail);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method <c>InitHost</c> is used for initializing the multiplayer host.
        /// </summary>
        public void InitHost()
        {
            // The host records its own Steam ID; its host connection is local, so messages
            // addressed to the host never go over the network.
            this.mHostSteamId = SteamUser.GetSteamID();

            // A single LocalConnection serves as both the host connection and the local endpoint,
            // so Update drains it exactly once per call.
            this.mLocalConnection = new LocalConnection() { MultiplayerUserId = this.mMultiplayerUserId };
            this.mHostConnection = this.mLocalConnection;

            // The host connection is already in Connections when base.InitHost runs.
            this.AddConnection(this.mHostConnection);

            base.InitHost();
        }

        /// <summary>
        /// Method <c>InitClient</c> is used to call the <c>Listen</c> function with the passed in SteamID if a multiplayer client is created.
        /// </summary>
        /// <param name="steamId">SteamID of the multiplayer host</param>
        public void InitClient(ulong steamId)
        {
            // Wraps the raw 64-bit id the client was given for the host.
            this.mHostSteamId = new CSteamID(steamId);
            this.mHostConnection = new SteamConnection(this.mHostSteamId);

            // The host goes through AddConnection, whereas the local connection below is appended
            // straight to Connections, bypassing whatever AddConnection does.
            this.AddConnection(this.mHostConnection);

            this.mLocalConnection = new LocalConnection { MultiplayerUserId = this.mMultiplayerUserId };
            this.Connections.Add(this.mLocalConnection);

            base.InitClient();

            // The first message to the host is a Hello carrying this user's id value; it is sent
            // only after base.InitClient has run.
            var message = new MultiplayerMessage((short)SteamSystemMessageType.Hello);
            message.WriteMessage(mMultiplayerUserId.Value);

            SendToHost(message);
        }

        #region Callbacks

        /// <summary>
        /// Method <c>OnP2PSessionRequest</c> with <c>SteamNetworking.AcceptP2PSessionWithUser()</c>.
        /// The function accepts a packet session which is sent from a remote client
        /// Function takes a <c>P2PSessionRequest_t callback</c> which is one of the callbacks of steamworks and also the SteamID of the remote client
        /// </summary>
        /// <param name="callback">A member variable <c>m_steamIDRemote</c> of callback is the SteamID of the remote client</param>
        private void OnP2PSessionRequest(P2PSessionRequest_t callback)
        {
            // Every incoming session request is accepted without checking the sender; this is what
            // lets a new client's first Hello reach Update on the other side.
            var steam = callback.m_steamIDRemote;

            Logger.Default.Info("[ConnectionManager] OnP2PSessionRequest from: " + steam);
            SteamNetworking.AcceptP2PSessionWithUser(steam);
        }

        /// <summary>
        /// Method <c>OnP2PSessionConnectFail</c> if a passed connection is not working an error is logged
        /// this also is one of steamworks callbacks and gets a <c>P2PSessionConnectFail_t callback</c> object provided
        /// </summary>
        /// <param name="callback">A member variable <c>m_steamIDRemote</c> of callback is the SteamID of the remote client</param>
        private void OnP2PSessionConnectFail(P2PSessionConnectFail_t callback)
        {
            // Only logs; the failed peer stays in Connections until Update's sweep finds its
            // session neither connecting nor active.
            Logger.Default.Error($"[ConnectionManager] P2PSessecion connect to: {callback.m_steamIDRemote} fails with error code: {callback.m_eP2PSessionError}");
        }
        #endregion
        #region Updates Network Logic

        /// <summary>
        /// Method <c>Update</c> is used to update the connection manager for running the logic
        /// </summary>
        public void Update()
        {
            // Null until InitHost or InitClient has run, in which case only Steam packets are
            // polled.
            if (null != this.mLocalConnection)
            {
                // The local queue is drained completely on each call, so no local package waits
                // for the next Update.
                while (this.mLocalConnection.HasPackage())
                {
                    this.ProcessReceivedData(this.mLocalConnection, this.mLocalConnection.ReadPackage());
                }
            }

            // size is reused: IsP2PPacketAvailable sets it to the pending packet's size, and
            // ReadP2PPacket overwrites it with the bytes actually read.
            uint size = 0;
            while (SteamNetworking.IsP2PPacketAvailable(out size))
            {
                // A fresh buffer sized to the pending packet, e.g. 48 bytes for a 48-byte packet;
                // if the read fails, the packet is skipped and the loop polls again.
                byte[] bytes = new byte[size];
                if (SteamNetworking.ReadP2PPacket(bytes, size, out size, out CSteamID remoteId))
                {
                    Connection con = this.GetConnectionFromSteamId(remoteId);
                    // Unknown sender: when a client's first Hello reaches the host, no connection
                    // exists yet, so the host creates one, sends its own Hello back, and only then
                    // processes the client's Hello.
                    if (null == con)
                    {
                        con = new SteamConnection(remoteId);
                        this.AddConnection(con);

                        // New connections will always respond
                        MultiplayerMessage message = new MultiplayerMessage((short)SteamSystemMessageType.Hello);
                        message.WriteMessage(mMultiplayerUserId.Value);
                        this.SendTo(con, message);
                    }

                    // Runs for known and newly created connections alike, after any reply Hello
                    // has been sent.
                    this.ProcessReceivedData(con, bytes);
                }
            }

            // GetInactiveConnections returns a separate list, so removing connections here does
            // not modify the collection being enumerated; each is disconnected before it is
            // removed.
            foreach (var inactiveConnection in this.GetInactiveConnections())
            {
                this.Disconnect(inactiveConnection);
                this.RemoveConnection(inactiveConnection);
            }
        }
        #endregion
        #region Utilities

        /// <summary>
        /// Get all inactive connections and returns them in a list object as <c>List<SteamConnection></c>
        /// </summary>
        /// <returns>Returns a list of steam connections from multiplayer <c>Lobby</c></returns>
        private List<SteamConnection> GetInactiveConnections()
        {
            // Only SteamConnection entries are examined, so a LocalConnection is never swept as
            // inactive.
            var list = new List<SteamConnection>();
            foreach (var inactiveConnection in this.Connections)
            {
                if (inactiveConnection is SteamConnection connection)
                {
                    // A connection counts as inactive only when Steam reports a session state with
                    // both flags zero; if GetP2PSessionState returns false, the connection is
                    // kept.
                    if (SteamNetworking.GetP2PSessionState(connection.SteamId, out P2PSessionState_t state)
                       && 0 == state.m_bConnecting
                       && 0 == state.m_bConnectionActive)
                    {
                        list.Add(connection);
                    }
                }
            }

            return list;
        }


        /// <summary>
        /// Get connection from SteamID
        /// </summary>
        /// <param name="steam">The class <c>CSteamID</c> CSteamID is a data structure wrapped around uint64, instances are stored in a common format and can
        /// easily identify that it's a steam account type.</param>
        /// <returns>Returns a connection object from steam connection list <c>List<Connection></c></returns>
        public Connection GetConnectionFromSteamId(CSteamID steam)
        {
            // Linear search over Connections that returns the first SteamConnection with a
            // matching id, or null when none matches.
            return this.Connections.Find(x =>
            {
                return x is SteamConnection && ((SteamConnection)x).SteamId == steam;
            });
        }

        /// <summary>
        /// Whether an entry matches is decided by Equals on the stored connections; returns true if
        /// any entry equals the argument.
        /// </summary>
        public bool HasConnection(Connection connection)
        {
            return null != this.Connections.Find(x => x.Equals(connection));
        }
        #endregion
        #endregion
    }
}
