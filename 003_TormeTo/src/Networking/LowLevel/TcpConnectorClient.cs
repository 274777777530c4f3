/*
 * Wraps a TcpClient as an IConnection, either by dialing out in connect or by adopting an already
 * connected TcpClient passed to the constructor. startConnection opens the connection only once,
 * and startAsyncReceive then runs a loop: BeginReceive fills the shared buffer, handleReceive
 * passes the bytes to Handler.onReceive, and only then posts the next receive. send writes
 * synchronously under a lock, so concurrent senders do not interleave. Every receive or send
 * failure, and an orderly close by the peer, goes through close() to disconnect, which fires
 * onDisconnect and closes the socket. The handler should be set before connect or initConnection,
 * because onConnect and onReceive are only raised when it is non-null.
 */
using System;
using System.Net.Sockets;
using TormeTo.Logging;

namespace TormeTo.Networking.LowLevel
{
    public class TcpConnectorClient : IConnection
    {
        private static readonly ILogger logger = LogManager.GetLoggerByType(typeof(TcpConnectorClient));


        /// <summary>
        /// Set by the first disconnect and never cleared by this class, so afterwards send,
        /// startConnection and the receive loop all refuse to act.
        /// </summary>
        private bool disconnecting_;
        /// <summary>
        /// True only between a successful startConnection and disconnect; send requires it, so data
        /// sent before the connection is opened is suppressed.
        /// </summary>
        private bool opened_;

        private TcpClient socket_;

        public IConnectionEventHandler Handler {get;set;}

        /// <summary>
        /// Single 40000-byte receive buffer, reused by every BeginReceive on this connection.
        /// </summary>
        private byte[] buffer;
        internal TcpConnectorClient()
        {
            disconnecting_ = false;
            opened_ = false;
            socket_ = null;
            buffer = new byte[40000];
        }

        /// <summary>
        /// Used for an accepted socket: the remote address is captured now, because it can no
        /// longer be read once the peer drops.
        /// </summary>
        internal TcpConnectorClient(TcpClient socket)
        {
            disconnecting_ = false;
            opened_ = false;
            socket_ = socket;
            buffer = new byte[40000];

            try
            {
                remoteAddress = socket_.Client.RemoteEndPoint.ToString();
            }
            catch (Exception ex)
            {
                // if the connection stops at the wrong moment, we cannot get the address, ignore.
                logger.Warn("Could not fetch remote address because " + ex.Message);
                remoteAddress = string.Format("N/A ({0})", ex.ToString());
            }
        }

        /// <summary>
        /// Finalizer runs on the finalizer thread; if disconnect already ran, the disconnecting_
        /// guard makes this a no-op.
        /// </summary>
        ~TcpConnectorClient()
        {
            logger.Debug("Destructor Start");
            disconnect();
        }

        public void setHandler(IConnectionEventHandler handler)
        {
            this.Handler = handler;
        }

        /**
         * Connect to server at peerEp, if no connection can be established an onConnectError event is triggered.
         */
        public void connect(String peerEp)
        {
            // The remote address is recorded before dialing, so getRemoteAddress and the logs show
            // the target even when the connect fails.
            string hostname = peerEp.ToString(); // there's no reverse DNS lookup suppored, so this is just for the logfile
            this.remoteAddress = hostname;
            logger.Debug("Connect to " + peerEp.ToString());
            try
            {
                socket_ = new TcpClient();
                socket_.Connect(Utils.PrilaVikUtils.CreateIPEndPointWithHostname(peerEp));
                // onConnect is raised before startAsyncReceive posts the first receive, so the
                // handler always sees the connect before any onReceive.
                if (startConnection())
                {
                    // NOTE: DO THIS BEFORE ANY INCOMING MESSAGES ARE REGISTERED TO FETCH THE FIRST SIGN OF LIFE!
                    if (Handler != null) // not necessary because Client inits right away, but someone might want to integrate thisC class otherwise.
                        Handler.onConnect();

                    this.startAsyncReceive();
                }
            }
            catch (Exception e)
            {
                // Catches failures from resolving, connecting, startConnection and the onConnect
                // handler alike, and reports all of them as onConnectError.
                logger.Error("Error in Connect " + e.Message);
                if (Handler != null)
                {
                    Handler.onConnectError();
                }
            }
        }

        public void disconnect()
        {
            // A second call returns here, which keeps onDisconnect from firing twice when several
            // error paths each call close().
            if (disconnecting_)
            {
                logger.Debug("ignoring double disconnect");
                return;
            }
            logger.Debug("DoDisconnect");
            disconnecting_ = true;

            try
            {
                opened_ = false;

                TcpClient socket = socket_;
                if (socket != null)
                {
                    try
                    {
                        // Fire event before setting socket null because we want the remote address still

                        IConnectionEventHandler h = Handler;
                        if (h != null)
                        {
                            h.onDisconnect();
                        }

                    }
                    catch (Exception e)
                    {
                        // A throwing handler is logged, and the socket is still closed below.
                        logger.Warn("Exception in disconnect handler " + e.ToString() + " " + e.StackTrace);
                    }

                    socket.Close();
                }
                socket = null;

            }
            catch (Exception ex)
            {
                logger.Warn("Exception in disconnect " + ex.ToString() + " " + ex.StackTrace);
            }
        }

        private String remoteAddress = "";
        public string getRemoteAddress()
        {
            return remoteAddress;
        }

        public bool send(ByteData data)
        {
            // Both flags are checked, so send returns false both before the connection is opened
            // and after it is torn down.
            if (!disconnecting_ && opened_)
            {
                int offset = 0;
                int totalSize = data.getSize();
                try
                {
                    
                    // Locking on socket_ serializes concurrent senders. For example, with a
                    // 100-byte message, Send may return 60 and then 40, moving offset from 0 to 60
                    // to 100 with no other thread's bytes in between.
                    lock (socket_)
                    {
                        //Block till ALL bytes are sent; "sent" means writing them into the socket send buffer of the OS network stack
                        while (offset < totalSize)
                        {
                            int sent = socket_.Client.Send(data.getData(), offset, totalSize - offset, SocketFlags.None);
                            if (0 == sent)
                            {
                                logger.Warn("Socket Problem! sent 0 bytes");
                            }

                            offset += sent;
                        }
                    }

                    return true;
                }
                catch (Exception e)
                {
                    logger.Debug("send error " + e.ToString());
                    // Any send failure tears down the whole connection, and the caller sees false.
                    close();
                    return false;
                }

            }
            else
            {
                logger.Debug("Send " + data.getSize() + " surpressed after disconnect");
                return false;
            }
        }


        public void close()
        {
            logger.Debug("Close socket");
            disconnect();
        }

        /// <summary>
        /// Returns true at most once per instance: it requires that no disconnect has happened,
        /// that a socket with an underlying Client exists, and that the connection is not yet
        /// opened.
        /// </summary>
        private bool startConnection()
        {
            if (disconnecting_)
            {
                return false;
            }
            if (socket_ == null)
            {
                return false;
            }
            if (socket_.Client == null)
            {
                return false;
            }
            if (opened_)
            {
                return false;
            }

            opened_ = true;

            if (Handler == null)
            {
                logger.Warn("Connection init without handler set.");
            }

            socket_.Client.NoDelay = true; //no nagel! this way we get immediate reply
            return true;
        }

        /// <summary>
        /// Entry point for accepted sockets; unlike connect, it does not raise onConnect before
        /// starting to receive.
        /// </summary>
        public void initConnection()
        {
            if (startConnection())
            {
                this.startAsyncReceive();
            }
        }

        private void startAsyncReceive()
        {
            try
            {
                if (!disconnecting_)
                {
                    // The callback is handleReceive with no state object; it receives at most
                    // buffer.Length bytes per call.
                    if (socket_ != null)
                        socket_.Client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, new AsyncCallback(handleReceive), null);
                    else
                    {
                        logger.Debug("Closing: Socket was null in startReceive");
                        close();
                    }
                }

            }
            catch (ObjectDisposedException)
            {
                // that is no exception anymore, but the result of a dropped connection whilst trying to startReceive.
                logger.Debug("ObjectDisposed in StartRead()");
                close();
            }
            catch (System.IO.IOException)
            {
                logger.Debug("IOException");
                close();
            }
            catch (InvalidOperationException)
            {
                logger.Debug("InvalidOperationException ");
                close();
            }

            catch (Exception ex)
            {
                // Every exception type ends the connection the same way; the separate catches
                // above differ only in what they log.
                logger.Debug("Closing: " + ex.ToString() + " " + ex.StackTrace);
                close();
            }
        }

        private void handleReceive(IAsyncResult result)
        {
            try
            {
                if (!disconnecting_)
                {
                    if (socket_ != null)
                    {
                        // EndReceive returns the byte count for the pending BeginReceive; a count
                        // of 0 means the peer closed its side.
                        int bytesReceived = socket_.Client.EndReceive(result);
                        if (0 != bytesReceived)
                        {
                            if (Handler != null)
                            {
                                try
                                {
                                    // The ByteData refers to the shared buffer with the received
                                    // count. The next receive is posted only after onReceive
                                    // returns, so the buffer is not refilled while the handler
                                    // runs.
                                    Handler.onReceive(new ByteData(buffer, bytesReceived));
                                }
                                catch (Exception e)
                                {
                                    logger.Error("Exception in handleReceive " + e.ToString() + "\r\n" + e.StackTrace);
                                }
                            }

                            // The receive loop continues only after data arrives; a handler
                            // exception is logged and does not stop it.
                            startAsyncReceive();
                        }
                        else
                        {

                            //Disconnect
                            logger.Info("end of socket");
                            // A zero-byte read is treated as the remote end closing, so the
                            // connection is disconnected.
                            close();
                        }
                    }
                    else
                    {
                        logger.Debug("Closing: Socket was null in handle receive");
                        close();
                    }
                }
            }
            catch (SocketException e)
            {
                logger.Debug("Closing: " + e.ToString() + " " + e.StackTrace);
                close();
            }
            catch (Exception e)
            {
                logger.Debug("Closing: " + e.ToString() + " " + e.StackTrace);
                close();
            }
        }
    }
}
