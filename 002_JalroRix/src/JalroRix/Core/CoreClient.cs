/*
 * Runs the client side of the core protocol over one Connection: it sends hello or hello-again on
 * connect, numbers every outgoing message, and routes incoming server messages to an
 * ICoreClientEventHandler. Received bytes go through onReceive to a ServerReceiver built with this
 * object. Its callbacks either call the handler at once or, when queued is set, append
 * QueuedEvents that fireEvents delivers later. Outgoing messages pass through sendPrefixed, which
 * holds them while disconnected or reconnecting, and also records them in a resend buffer when
 * reconnects are enabled. onWelcome replays both stores if the server welcomes the same client id
 * again.
 */
using System;
using System.Collections.Generic;
using TormeTo.Collections;
using TormeTo.DataTypes;
using TormeTo.Logging;
using TormeTo.Networking.LowLevel;
using TormeTo.Protocol;
using TormeTo.Protocol.APlayLevel;
using TormeTo.Protocol.Core.ServerToClientProtocol;
using TormeTo.Utils;
using JalroRix.Networking;

namespace JalroRix.Core
{

    /// <summary>
    /// Implements the core which speaks the CoreProtocol and 
    /// handles to connection to the server
    /// </summary>
    public class CoreClient : IServerReceiver, IConnectionEventHandler
    {
        private static ILogger logger_ = LogManager.GetLoggerByType(typeof(CoreClient));

        private ICoreClientEventHandler handler_;
        private ServerReceiver serverReceiver_;

        /// <summary>
        /// Highest server message number seen so far; it is sent back in the hello-again message so
        /// the server knows where to resume.
        /// </summary>
        private ulong lastServerMsgNo = 0;
        /// <summary>
        /// Number of the next outgoing message. Callers embed it when preparing a message, and
        /// sendPrefixed then advances it. Each send that reaches a connection consumes one number,
        /// handshakes included.
        /// </summary>
        private ulong currentMsgNo = 1;
        /// <summary>
        /// Client id assigned by the last welcome; it is compared with the next welcome's id to
        /// decide whether buffered messages are replayed.
        /// </summary>
        private ulong localId_;
        private ulong secretId_;

        private Connection connection_;

        /// <summary>
        /// Events waiting for fireEvents while queued is true; access is guarded by locking the
        /// list itself.
        /// </summary>
        private List<QueuedEvent> receiveQueue_;

        private bool queued;
        /// <summary>
        /// Set when the connection ends, fails or is rejected, and cleared by reconnect and
        /// onWelcome. While it is set, onConnect and onReceive do nothing and ordinary outgoing
        /// messages are held.
        /// </summary>
        private bool disconnected;
        private bool connected;
        private bool admin;
        private bool reconnecting;

        private DateTime disconnectTime;

        /// <summary>
        /// Ordinary messages sent while disconnected or reconnecting; onWelcome replays them and
        /// then clears the list.
        /// </summary>
        private ThreadSafeList<ByteData> reconnectMessage;
        /// <summary>
        /// Sent messages kept under their numbers so those the server has not seen can be resent
        /// after a reconnect; it exists only when APClient.ReconnectTimeInMs is nonzero.
        /// </summary>
        private ReconnectMessageBuffer sentMessageBuffer;

        public CoreClient(ICoreClientEventHandler handler)
        {
            connected = false;
            reconnecting = false;
            disconnected = false;
            admin = false;

            handler_ = handler;
            serverReceiver_ = new ServerReceiver(this);

            receiveQueue_ = new List<QueuedEvent>();

            disconnectTime = DateTime.MinValue;

            reconnectMessage = new ThreadSafeList<ByteData>();
            queued = false;

            if(APClient.ReconnectTimeInMs != 0)
                sentMessageBuffer = new ReconnectMessageBuffer(APClient.MaxBufferedReconnectMessages);
        }

        /// <summary>
        /// With queued true, connection callbacks store events instead of calling the handler, and
        /// the caller must call fireEvents to deliver them.
        /// </summary>
        public void setQueued(bool queued)
        {
            this.queued = queued;
        }

        public bool isQueued
        {
            get{return queued;}		
        }

        /// <summary>
        /// Connect to the server which is listening at <code>address</code>
        /// </summary>
        /// <param name="address">the address the target server is listening to</param>
        internal void connectBalanced(string address)
        {
            // A fresh connection makes onConnect send a plain hello rather than hello-again.
            this.reconnecting = false;
            connection_ = new Connection(address, this);
            // Uses the Connection's balanced start; otherwise this is the same as connect.
            connection_.startBalanced();
        }

        /// <summary>
        /// Connect to the server which is listening at <code>address</code>
        /// </summary>
        /// <param name="address">the address the target server is listening to</param>
        public void connect(string address)
        {
            this.reconnecting = false;
            connection_ = new Connection(address, this);
            connection_.start();
        }

        internal void connectBalancedAdmin(string address)
        {
            this.reconnecting = false;
            connectBalanced(address);
            admin = true;
        }

        public void connectAdmin(string address)
        {
            connect(address);
            admin = true;
        }

        internal void reconnect()
        {
            // Reuses the existing Connection. Clearing disconnected lets onConnect run again, and
            // reconnecting makes it send hello-again and makes sendPrefixed hold ordinary messages
            // until the welcome.
            if (connection_ != null)
            {
                this.disconnected = false;
                this.reconnecting = true;
                connection_.reconnect();
            }
            else
            {
                logger_.Error("cannot reconnect. no connection was present!");
            }
        }

        /// <summary>
        /// Disconnect from the server. 
        /// </summary>
        public void disconnect()
        {
            if (connection_ != null)
            {
                // Only stops the Connection; the state flags change in the connection callbacks,
                // not here.
                connection_.stop();
            }
        }

        /// <summary>
        /// send an message to another server via this server
        /// </summary>
        /// <param name="id">the id of hte other server</param>
        /// <param name="messageWriter">mesage to send</param>
        internal void sendToOwnerServer(ulong id, MessageWriter messageWriter)
        {
            // The server number is derived from id by PrilaVikUtils.getLowUInt before delegating
            // to sendToServer.
            sendToServer(PrilaVikUtils.getLowUInt(id), messageWriter);
        }

        public void sendToSystem(MessageWriter msg)
        {
            logger_.Debug("sendToSystem");
            sendPrefixed(ClientSender.simplePrepareSystemMessage(msg.asRawData(), currentMsgNo), false);
        }

        public void sendToServer(uint server, MessageWriter msg)
        {
            logger_.Debug("sendToServer "+server);
            // The server number is cast to ushort, which keeps only its low 16 bits: server 65537
            // is sent as 1.
            sendPrefixed(ClientSender.simplePrepareDirectSystemMessage((ushort)server, msg.asRawData(), currentMsgNo), false);
        }

        public bool fireEvents()
        {
            // Does nothing when not queued, because events were already delivered directly.
            if (queued)
            {
                // The queue is copied and cleared under the lock, then dispatched outside it, so
                // handlers run without holding the lock and events added meanwhile wait for the
                // next call.
                List<QueuedEvent> newEvents = new List<QueuedEvent>();
                lock (receiveQueue_)
                {
                    foreach (QueuedEvent queue in receiveQueue_)
                    {
                        newEvents.Add(queue);
                    }
                    receiveQueue_.Clear();
                }
                foreach (QueuedEvent ev in newEvents)
                {
                    switch (ev.Type)
                    {
                        case QueuedEventType.Message:
                            handler_.onSystemMessage(ev.Reader);
                            break;
                        case QueuedEventType.DirectMessage:
                            handler_.onDirectSystemMessage(ev.Number, ev.Reader);
                            break;
                        case QueuedEventType.Connect:
                            handler_.onConnect();
                            break;
                        case QueuedEventType.Disconnect:
                            handler_.onDisconnect();
                            break;
                        case QueuedEventType.ConnectError:
                            handler_.onConnectError();
                            break;
                        case QueuedEventType.ConnectionRejected:
                            handler_.onConnectionRejected(ev.Data_String);
                            break;
                        default:
                            break;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Every outgoing message goes through here; intern is true only for the hello handshakes.
        /// </summary>
        private void sendPrefixed(MessageWriter msg, bool intern)
        {            
            // Without a connection the message is dropped and no number is consumed.
            if (connection_ == null)
                return;

            // The message's raw bytes are written as a RawData element into a new writer before
            // conversion to ByteData.
            MessageWriter writer = new MessageWriter();
            RawData raw = msg.asRawData();
            writer.write_RawData(raw);
            ByteData data = ByteData.FromWriter(writer);
            
            // Ordinary messages sent during disconnection or reconnection are held for replay in
            // onWelcome. Handshakes skip this so they reach the server immediately.
            if (StoreReconnectData && !intern)
            {
                reconnectMessage.add (data);
            } 
            else 
            {
                // Sent messages are also kept under the current number so a later welcome can
                // resend those the server has not received.
                if(!intern && sentMessageBuffer != null)
                    sentMessageBuffer.AddMessage (currentMsgNo, data);
                
                bool sent = connection_.sendMessage (data);
            }
            // The number advances even when the message was only held, so held messages keep the
            // numbers they were prepared with.
            currentMsgNo = currentMsgNo + 1;
        }
       
        private bool StoreReconnectData
        {
            get{
                return disconnected || reconnecting;
            }
        }
        
        public void onConnect()
        {
            // Ignored after a disconnect or connect error until reconnect clears the flag.
            if (disconnected)
                return;

            if (reconnecting)
            {
                logger_.Debug ("core reconnected using " + ClientId + " " + secretId_);
                // Hello-again carries the client id, secret and last server message number from
                // the previous session so the server can resume it.
                sendPrefixed(ClientSender.simplePrepareHelloAgain(ClientId, secretId_, lastServerMsgNo), true);
            }
            else{
                logger_.Debug("core connected");
                sendPrefixed(ClientSender.simplePrepareHello(), true);
            }
        }

        public void onConnectError()
        {
            // Marks the client disconnected and ends any reconnect attempt, then reports the
            // failure directly or through the queue.
            disconnected = true;
            logger_.Debug("core connection failed ");
            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.ConnectError, null, 0, null));
                }
            } else
                handler_.onConnectError();
            reconnecting = false;
        }

        public void onForceDisconnect(string Reason__, ulong msgNo)
        {
            // The server's reason reaches the handler as a connection rejection.
            disconnected = true;
            logger_.Error("onForceDisconnect " + Reason__);
            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.ConnectionRejected, null, 0, Reason__));
                }
            }
            else
                handler_.onConnectionRejected(Reason__);
            reconnecting = false;
        }

        public void onDisconnect()
        {
            disconnected = true;
            logger_.Debug("core disconnected");
            // The disconnect time is recorded only when reconnects are enabled; otherwise
            // DisconnectTime stays DateTime.MinValue.
            if (APClient.ReconnectTimeInMs != 0)
            {
                disconnectTime = DateTime.Now;
            }
            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.Disconnect, null, 0, null));
                }
            }
            else
                handler_.onDisconnect();
        }

        public DateTime DisconnectTime
        {
            get { return disconnectTime; }
        }

        public void onReceive(ByteData data)
        {
            // Data that arrives after a disconnect is dropped.
            if (disconnected)
                return;
            MessageReader reader = MessageReader.FromByteData(data);
            //Length        
            reader.read_int32();
            // ServerReceiver was built with this object, so parsed messages come back to the on*
            // methods here.
            serverReceiver_.receive(reader);
        }

        /// <summary>
        /// The parameters secretId_ and lastServerMsgNo shadow the fields. The secret is stored,
        /// but lastServerMsgNo here is the server's last received client message number and only
        /// selects which buffered messages to resend.
        /// </summary>
        public void onWelcome(ulong Id__, ulong secretId_, ulong lastServerMsgNo)
        {
            logger_.Info ("Version new 2");
            this.secretId_ = secretId_;
            this.disconnected = false;
            logger_.Debug ("Welcomed as " + Id__ + " with secret " + secretId_);
            // The same id as before means the server resumed the session. Buffered messages that
            // GetMessagesAfter returns for the server's number are resent first, then the messages
            // held while reconnecting, which keeps their numbering order.
            if (Id__ == localId_) 
            {
				logger_.Info("Resending  messages from buffer after " + lastServerMsgNo);
                foreach(ResendableMessage m in sentMessageBuffer.GetMessagesAfter(lastServerMsgNo))
                {
					logger_.Info("Resending  messages from buffer "+m.MessageNumber);
					if (connection_ != null)
						connection_.sendMessage (m.Message);
				}
                
                logger_.Info ("Resending " + reconnectMessage.size () + " messages");
                foreach (ByteData resendData in reconnectMessage) {
                    if (connection_ != null)
                        connection_.sendMessage (resendData);
                }
			reconnectMessage.clear ();
            }

            // Stored after the comparison so the next welcome compares against this one.
            localId_ = Id__;
            connected = true;
            reconnecting = false;

            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.Connect, null, 0, null));
                }
            }
            else
            {
                handler_.onConnect();
            }
        }
        /// <summary>
        /// received from server
        /// </summary>
        public void onSystemMessage(RawData element__, ulong msgNo)
        {
            // ServerMsgReceived raises lastServerMsgNo to msgNo when msgNo is larger; a repeated
            // number is only logged.
            if (!ServerMsgReceived(msgNo)){
                return;
            }
            logger_.Debug("onSystemMessage " + element__.getSize());
            MessageReader reader = MessageReader.FromRawData(element__);

            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.Message, reader, 0, null));
                }
            }
            else
            {
                handler_.onSystemMessage(reader);
            }
        }

		/// <summary>
		/// Unlike onSystemMessage, this always calls the handler directly, even when queued is set.
		/// </summary>
		public void onUnQueuedSystemMessage(RawData element__, ulong msgNo)
		{
			if (!ServerMsgReceived(msgNo)){
				return;
			}
			logger_.Debug("onUnQueuedSystemMessage " + element__.getSize());
			MessageReader reader = MessageReader.FromRawData(element__);
			
			handler_.onSystemMessage(reader);
		}        

        public void onDirectSystemMessage(UInt32 Sender__, RawData element__, ulong msgNo)
        {
            if (!ServerMsgReceived(msgNo)){
                return;
            }
            logger_.Debug("onDirectSystemMessage from " + Sender__);
            MessageReader reader = MessageReader.FromRawData(element__);
            if (queued)
            {
                lock (receiveQueue_)
                {
                    receiveQueue_.Add(new QueuedEvent(QueuedEventType.DirectMessage, reader, Sender__, null));
                }
            }
            else
            {
                handler_.onDirectSystemMessage(Sender__, reader);
            }
        }

        /// <summary>
        /// Bypasses the queue and calls the handler directly, like onUnQueuedSystemMessage.
        /// </summary>
        public void onUnQueuedDirectSystemMessage(UInt32 Sender__, RawData element__, ulong msgNo)
        {
            if (!ServerMsgReceived(msgNo)){
                return;
            }
            logger_.Debug("onDirectSystemMessage from " + Sender__);
            MessageReader reader = MessageReader.FromRawData(element__);

            handler_.onDirectSystemMessage(Sender__, reader);
        }

        /// <summary>
        /// Keeps lastServerMsgNo as a high-water mark: after numbers 3, 5 and 4 it holds 5, and 4
        /// is logged as already received.
        /// </summary>
        private bool ServerMsgReceived(ulong msgNo)
        {
            if (msgNo > lastServerMsgNo){
                lastServerMsgNo = msgNo;
            }
            else{
                logger_.Debug("message allready received " + msgNo + " " + lastServerMsgNo);
            }            
            return true;
        }

        /// <summary>
        /// Client-to-client messages are discarded.
        /// </summary>
        public void onClientToClientMessage(ulong Source__, RawData element__, ulong msgNo)
        {
            //ignore
        }

        public ulong ClientId
        {
            get { return localId_; }
        }

        /// <summary>
        /// connected is never cleared, so after the first welcome the disconnected flag decides the
        /// result.
        /// </summary>
        internal bool isConnected(){
            if(disconnected)
                return false;
            return connected;
        }
    }
}
