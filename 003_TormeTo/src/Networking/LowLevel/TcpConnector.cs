using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;
using TormeTo;
using TormeTo.Utils;
using TormeTo.Logging;

namespace TormeTo.Networking.LowLevel
{
    /// <summary>
    /// Connection over a raw Socket with SocketAsyncEventArgs. One instance is either an outgoing
    /// client, made with the parameterless constructor and connect, or an accepted peer, made with
    /// the Socket constructor. Shared state is guarded by thisLock.
    /// </summary>
    public class TcpConnector : IConnection
    {
        private static readonly ILogger logger = LogManager.GetLoggerByType(typeof(TcpConnector));

        /// <summary>
        /// Size of the single reusable receive buffer. Each completed receive hands on at most this
        /// many bytes, 32768.
        /// </summary>
        public static readonly int ReadBufferSize = 32*1024;
        public static readonly bool DisableNagle = true;

        #region private fields
        private object thisLock = new object();

        private Socket socket;
        private SocketAsyncEventArgs writeOV = null;
        private SocketAsyncEventArgs readOV = null;

        private Queue<MessageBuffer> writeQueue = new Queue<MessageBuffer>();
        private bool writeQueueHasItems = false;
        private ManualResetEvent writeQueueEmpty = new ManualResetEvent(true);

        private bool inited = false;
        /// <summary>
        /// Write-ready starts out true. It only turns false in internalDisconnect, and after that
        /// every async completion is ignored.
        /// </summary>
        private bool ready = true; // We are ready to write, but you have call InitConnection to get the read part started.
        private bool disconnecting = false;
        /// <summary>
        /// True when the socket came from an acceptor. With no argument, disconnect waits
        /// synchronously for the send queue only when this is false.
        /// </summary>
        private bool acceptorMode;

        private byte[] readBuffer = new byte[ReadBufferSize];
        private IPEndPoint remoteEndPoint;

        private IConnectionEventHandler Handler_;
        #endregion private fields

        #region ctor / dtor
        public TcpConnector()
        {
            this.socket = null;
            this.acceptorMode = false;
            this.remoteEndPoint = null;

            TotalBytesReceived = 0;
            TotalBytesSent = 0;
        }

        /// <summary>
        /// Takes over an already connected socket. The remote endpoint is read at once, because it
        /// can throw if the peer has already gone; in that case getRemoteAddress reports "n/a".
        /// </summary>
        public TcpConnector(Socket client)
        {
            this.socket = client;
            this.acceptorMode = true;
            try
            {
                remoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;
            }
            catch (Exception ex)
            {
                logger.Warn("Could not fetch remote address because " + ex.Message);
            }

            // The async args must exist before initConnection, because BeginReceive uses readOV
            // without checking it for null.
            CreateAsyncEventArgs();

            TotalBytesReceived = 0;
            TotalBytesSent = 0;
        }
        #endregion ctor / dtor


        public void stop()
        {
            disconnect();
        }

        #region Connect (client)
        /**
         * Connect to iternal ipAddress.
         */
        public void connect(string peerEp)
        {
            logger.Debug("Connect to " + peerEp.ToString());

            // The endpoint is stored before connecting, so getRemoteAddress works even when
            // Connect fails.
            remoteEndPoint = PrilaVikUtils.CreateIPEndPointWithHostname(peerEp);
            // Clears a previous disconnect request so that initConnection does not return early
            // for this new connection.
            disconnecting = false;
            try
            {
                this.socket = new Socket(
                            AddressFamily.InterNetwork,
                            SocketType.Stream,
                            ProtocolType.Tcp);

                // A synchronous connect. It blocks the caller until TCP connects or throws a
                // SocketException, and that exception becomes onConnectError.
                this.socket.Connect(remoteEndPoint);
                this.socket.SendTimeout = 60000;
                CreateAsyncEventArgs();

                // onConnect fires before receiving starts, so the handler sees the connection
                // before any onReceive.
                if (Handler != null)
                {
                    Handler.onConnect();
                }

                // ok, try to continue...
                initConnection();
            }
            catch (SocketException e)
            {
                logger.Error("Error in Connect " + e.Message);
                if (Handler != null)
                {
                    Handler.onConnectError();
                }
            }
        }
        #endregion connect (client)
        #region Disconnect
        public void disconnect()
        {
            logger.Debug("disconnect()");
            disconnect(!acceptorMode);
        }

        /// <summary>
        /// When waitSynchronousForSend is true, the caller blocks until writeQueueEmpty is
        /// signalled. When it is false, the wait and the close run on a thread-pool thread, so the
        /// call returns at once.
        /// </summary>
        public void disconnect(bool waitSynchronousForSend)
        {
            lock (thisLock)
            {
                // Setting this first makes a later initConnection refuse to start receiving, and
                // tells send not to request another disconnect.
                disconnecting = true;
            }
            if (waitSynchronousForSend)
            {
                WaitForEmptySendQueueThenDisconnect(null);
            }
            else
            {
                logger.Debug("spawning thread so disconnect is not blocking");
                ThreadPool.QueueUserWorkItem(WaitForEmptySendQueueThenDisconnect);
            }
        }

        /// <summary>
        /// Queued data is drained before the socket is shut down. internalDisconnect also sets
        /// writeQueueEmpty, so a second waiter does not hang after the first one closes the socket.
        /// </summary>
        private void WaitForEmptySendQueueThenDisconnect(object state)
        {
            logger.Debug("Wait for queue empty");
            writeQueueEmpty.WaitOne();
            logger.Debug("queue empty, now disconnect");
            internalDisconnect();
        }

        /// <summary>
        /// Closes the socket once. A second call finds socket null and fires no second
        /// onDisconnect. It can be reached from the receive and send callbacks while thisLock is
        /// already held, which works because Monitor locks are re-entrant.
        /// </summary>
        private void internalDisconnect()
        {
            logger.Debug("internalDisconnect()");
            IConnectionEventHandler h = null;
            lock (thisLock)
            {
                ready = false;

                if (socket != null)
                {
                    // The handler is captured under the lock but called after it, so handler code
                    // cannot deadlock with the socket callbacks.
                    h = Handler; // Fire connect close event. We call the event outside of the lock but store it now.
                    try
                    {
                        socket.Shutdown(SocketShutdown.Both);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Exception while shutdown socket " + ex.ToString() + " " + ex.StackTrace);
                        // ignore exception on shutdown, just close...
                    }
                    try
                    {
                        socket.Close();
                        logger.Debug("Socket closed.");
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Exception while closing socket " + ex.ToString() + " " + ex.StackTrace);
                        // also ignore exceptions of close()
                    }

                    socket = null;
                }

                // Both args are created together in CreateAsyncEventArgs, so testing writeOV alone
                // covers readOV as well.
                if (writeOV != null)
                {
                    writeOV.Dispose();
                    readOV.Dispose();
                    writeOV = null;
                    readOV = null;
                }

                // Releases anyone waiting on writeQueueEmpty, including waiters in the disconnect
                // path, even if entries are still left in the queue.
                lock (writeQueue)
                {
                    writeQueueHasItems = false;
                    writeQueueEmpty.Set();
                }
            }

            try
            {
                if (h != null)
                    h.onDisconnect();
            }
            catch (Exception e)
            {
                logger.Warn("Exception in disconnect handler " + e.ToString() + " " + e.StackTrace);
            }
        }
        #endregion Disconnect

        /// <summary>
        /// Starts the read side once. It is skipped if a disconnect was already requested or if the
        /// connection was already initialised. It must run after the socket exists and after
        /// CreateAsyncEventArgs.
        /// </summary>
        public void initConnection()
        {
            lock (thisLock)
            {
                if (disconnecting)
                {
                    logger.Debug("Connection disconnected before initConnetion");
                    return;
                }
                if (inited)
                {
                    logger.Warn("TcpConnection already inited");
                    return;
                }

                if (Handler == null)
                {
                    logger.Warn("Connection init without handler set.");
                }

                inited = true;
                try
                {
                    // The keepalive timing is set through IOControl only if the plain KeepAlive
                    // option throws.
                    this.socket.SetSocketOption(SocketOptionLevel.Socket,
                                          SocketOptionName.KeepAlive, true);
                }
                catch (Exception)
                {
                    /*
                     * Tell the socket to start sending keepalive packets after 10 seconds of inactivity,
                     * and send them every 4s.
                     */
                    uint dummy = 0;
                    // The tcp_keepalive structure is three 32-bit values: on/off = 1, idle time =
                    // 10000 ms before the first probe, and probe interval = 4000 ms. With 4-byte
                    // uints they sit at offsets 0, 4 and 8 of a 12-byte array.
                    byte[] optionInValue = new byte[
                    System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 3];
                    BitConverter.GetBytes((uint)1).CopyTo(optionInValue, 0);
                    BitConverter.GetBytes((uint)10000).CopyTo(optionInValue,
                        System.Runtime.InteropServices.Marshal.SizeOf(dummy));
                    BitConverter.GetBytes((uint)4000).CopyTo(optionInValue,
                        System.Runtime.InteropServices.Marshal.SizeOf(dummy) * 2);

                    socket.IOControl(IOControlCode.KeepAliveValues,
                        optionInValue, null);
                }

                if (DisableNagle)
                {
                    socket.NoDelay = true;
                }
                // The async args reuse one readOV and one writeOV for the life of the socket.
                socket.UseOnlyOverlappedIO = true;
                socket.SetSocketOption(SocketOptionLevel.Socket,
                                      SocketOptionName.DontLinger, true);

                // Called while thisLock is held. BeginReceive takes the same lock again
                // (re-entrant). If the receive completes synchronously, the callback also runs on
                // this thread.
                BeginReceive();
            }
        }

        /*
         * Creates the read and write socket async event args once for the two async sockets on this Tcp connection.
         */
        private void CreateAsyncEventArgs()
        {
            // Not recreated if they already exist, because that would drop the Completed handlers
            // already attached to the socket's pending operations.
            if (writeOV == null)
            {
                writeOV = new SocketAsyncEventArgs();
                readOV = new SocketAsyncEventArgs();

                writeOV.Completed += new EventHandler<SocketAsyncEventArgs>(writeOV_Completed);
                readOV.Completed += new EventHandler<SocketAsyncEventArgs>(readOV_Completed);
            }
            else
            {
                logger.Info("CreateAsyncEventArgs although already created");
            }
        }

        #region Send

        /// <summary>
        /// Returns false if send is not possible, e.g. socket already disconnected.
        /// </summary>
        public bool send(ByteData aplayDataWrapper)
        {
            // The socket is read once into a local, so a concurrent internalDisconnect that nulls
            // the field cannot cause a NullReferenceException between the check and the use.
            var s = this.socket; // to avoid locking.

            if (s == null)
            {
                // A send after the socket is gone triggers one disconnect, unless a disconnect is
                // already under way.
                if (!disconnecting)
                {
                    this.disconnect();
                }
                return false;
            }

            byte[] data = aplayDataWrapper.getData();
            int size = aplayDataWrapper.getSize();

            int bytesSent;
            try
            {
                // A synchronous blocking send of the first size bytes. bytesSent is not checked
                // against size. SendTimeout (60 s, client side) bounds the time this can block.
                bytesSent = s.Send(data, size, SocketFlags.None);
            }
            catch (Exception e)
            {
                logger.Error("send to " + getRemoteAddress() + " failed, disconnecting client... " + e.ToString());
                // Non-blocking disconnect, so a failing send does not wait on the send queue from
                // the sender's thread.
                this.disconnect(false);
                return false;
            }

            return true;
        }
        

        /// <summary>
        /// debug variable to find out which packages sent via socket.SendAsync ambiguously return and thus cause the main problem this tcp socket has...
        /// </summary>
        private string curTraceStr = null;

        /// <summary>
        /// Completion of one SendAsync. It continues a partial write, or else takes the next queued
        /// buffer, so queued buffers go out strictly one after another in FIFO order.
        /// </summary>
        private void writeOV_Completed(object sender, SocketAsyncEventArgs e)
        {
            if (curTraceStr != null)
            {
                logger.Info(curTraceStr + " writeOV_Completed");
            }

            lock (thisLock)
            {
                if (ready)
                {
                    try
                    {

                        if (writeOV.SocketError == SocketError.Success)
                        {
                            TotalBytesSent += writeOV.BytesTransferred;

                            // problem: socket.SendAsync might still block (see MSDN) and then the writeOV_Completed callback is called again!
                            // we need to make sure the write gets totally done i.e. call socket.SendAsync only until all data is sent
                            int newSendOffset = writeOV.Offset + writeOV.BytesTransferred;
                            // Partial write. Example: Offset 0, Count 100, BytesTransferred 60.
                            // The buffer moves to offset 60, count 40, and the remainder is sent
                            // before the queue is touched.
                            if (writeOV.BytesTransferred < writeOV.Count)
                            {
                                if (curTraceStr != null)
                                {
                                    logger.Info(curTraceStr + " " + newSendOffset + "<" + writeOV.Count);
                                }

                                writeOV.SetBuffer(newSendOffset, writeOV.Count - writeOV.BytesTransferred);

                                if (!socket.SendAsync(writeOV))
                                {
                                    // SendAsync returned false, meaning it completed synchronously
                                    // and Completed will not be raised, so the handler is called
                                    // here directly. Deep recursion is possible while sends keep
                                    // completing inline.
                                    writeOV_Completed(this, writeOV); // We are called recursively from here to perform a synchron send.
                                    if (curTraceStr != null)
                                    {
                                        logger.Info(curTraceStr + " no async required");
                                    }
                                }
                                else
                                {
                                    if (curTraceStr != null)
                                    {
                                        logger.Info(curTraceStr + " sending async again");
                                    }
                                }
                            }
                            else
                            {
                                if (curTraceStr != null)
                                {
                                    curTraceStr = null;
                                }

                                // Detaches the finished buffer before the next block is attached.
                                writeOV.SetBuffer(null, 0, 0);

                                // Choose next data block from write queue if any. This ensures the package order.

                                bool started = true;
                                // The dequeue and the decision to mark the queue empty happen
                                // under the queue lock, so an enqueuer sees either a running send
                                // or an empty-marked queue.
                                lock (writeQueue)
                                {
                                    if (writeQueue.Count > 0)
                                    {
                                        var w = writeQueue.Dequeue();
                                        writeOV.SetBuffer(w.Buffer, 0, w.Count);

                                        started = socket.SendAsync(writeOV);
                                    }
                                    else
                                    {
                                        // mark empty queue
                                        writeQueueHasItems = false;
                                        writeQueueEmpty.Set();
                                    }
                                }

                                // started also stays true when the queue was empty, so nothing
                                // more is sent in that case.
                                if (!started)
                                {
                                    writeOV_Completed(this, writeOV); // We are called recursively from here to perform a synchron send.
                                }
                            }
                        }
                        else
                        {
                            // Only the errors listed in HandleSocketError close the connection.
                            // Other errors leave the write chain stopped, and writeQueueEmpty
                            // stays unset.
                            HandleSocketError(this.writeOV.SocketError);
                        }
                    }
                    catch (SocketException ex)
                    {
                        // SocketException: An existing connection was forcibly closed by the remote host
                        // (possibly closed the application without closing the socket)
                        HandleSocketError(ex.SocketErrorCode);
                    }
                    catch (Exception ex)
                    {
                        logger.Warn("Unexpected socket error: " + ex.ToString());
                    }
                }
                else
                {
                    if (disconnecting)
                    {
                        logger.Info("Send callback but conn. allready disconnecting");
                    }
                    else
                    {
                        logger.Debug("Send callback but conn. not ready (disconnected)");
                    }
                }
            }
        }
        #endregion Send

        #region Receive
        /*
         * BeginReceive
         * 
         * registers async socket call
         */
        private void BeginReceive()
        {
            // Defaults to true, so a not-ready connection or an exception does not invoke the
            // callback.
            bool async = true;
            lock (thisLock)
            {
                if (ready)
                {
                    try
                    {
                        readOV.SetBuffer(this.readBuffer, 0, readBuffer.Length);

                        async = socket.ReceiveAsync(readOV);
                    }
                    catch (SocketException ex)
                    {
                        // SocketException: An existing connection was forcibly closed by the remote host (possibly closed the application without closing the socket)
                        HandleSocketError(ex.SocketErrorCode);
                    }
                }
            }
            // The synchronous-completion callback runs outside thisLock, and so does the next
            // BeginReceive it starts.
            if (!async)
            {
                //This happens when data is received because ReceiveAsync returns false and since there's no async event we manually invoke the callback
                readOV_Completed(this, readOV);
            }

        }
        /*
         * readOV_Completed
         * 
         * Asynchron socket callback
         * Socket data is put in a ByteData object and given to the FireOnReceive function. Then the next async socket call is registered.
         * Receiving 0 bytes means the remote side closed the connection, so we disconnect.
         */

        private void readOV_Completed(object sender, SocketAsyncEventArgs e)
        {
            ByteData d = null;

            lock (thisLock)
            {
                if (ready)
                {
                    try
                    {
                        if (readOV.SocketError == SocketError.Success)
                        {
                            // Incremented before the zero check, which is harmless because zero
                            // adds nothing. The int counter can wrap after 2^31-1 bytes.
                            TotalBytesReceived += readOV.BytesTransferred;
                            if (readOV.BytesTransferred > 0)
                            {
                                //we need to copy the buffer as it will be reused/overwritten by subsequent incoming packages
                                d = new ByteData(readOV.Buffer, readOV.BytesTransferred);
                            }
                            else
                            {
                                // A graceful close by the peer. d stays null, so no further
                                // receive is posted.
                                internalDisconnect();
                            }
                        }
                        else
                        {
                            HandleSocketError(readOV.SocketError);
                        }
                    }
                    catch (SocketException ex)
                    {
                        // SocketException: An existing connection was forcibly closed by the remote host (possibly closed the application without closing the socket)
						HandleSocketError(ex.SocketErrorCode);
                    }
                }
            }

            // The handler runs before the next receive is posted, so onReceive calls for one
            // connection never overlap.
            if (d != null)
            {
                // Handle the received data and register next socket call.
                
                FireOnReceive(d);
                BeginReceive();
            }
        }

		private int TotalBytesSent_ = 0;
		public int TotalBytesSent { get { return TotalBytesSent_; } private set { TotalBytesSent_ = value; } }

		private int TotalBytesReceived_ = 0;
		public int TotalBytesReceived { get { return TotalBytesReceived_; } private set { TotalBytesReceived_ = value; } }

		/// <summary>
		/// Locks the queue because writers change it under the same lock.
		/// </summary>
		public int WriteQueueCount { get { lock (writeQueue) { return writeQueue.Count; } } }

        /*
         * FireOnReceive
         * 
         * Fires the OnReceive Event.
         */
        private void FireOnReceive(ByteData byteData)
        {
            // The handler is read once so that a concurrent change cannot null it between the
            // check and the call. Handler exceptions are logged, so the receive loop keeps going.
            IConnectionEventHandler h = Handler;
            if (h != null)
            {
                try
                {
                    h.onReceive(byteData);
                }
                catch (Exception e)
                {
                    logger.Error("Exception in handleReceive " + e.ToString() + "\r\n" + e.StackTrace);
                }
            }
        }
		#endregion Receive

		#region Misc
		/*
		 * HandleSocketError
		 * 
		 * For async socket calls, most socket errors are actually "expected errors" that we can handle in a better way since they are no error or need to be handled anyway.
		 * 
		 * 1) We simply close the connection for these errors:
		 *			SocketError.ConnectionReset When sending (when server is not there anymore)
		 *			SocketError.NotConnected When receiving (client disconnect)
		 *			SocketError.Shutdown
		 *			SocketError.ConnectionAborted
		 *			SocketError.Disconnecting
		 * 
		 * 2) All other socket errors are ignored, but we log them as a warning to notice new socket errors we haven't seen before.
		 */
		private void HandleSocketError(SocketError socketError)
		{
			switch (socketError)
			{
				case SocketError.ConnectionReset :               
				case SocketError.NotConnected :
				case SocketError.Shutdown:
				case SocketError.ConnectionAborted:
				case SocketError.Disconnecting:
					logger.Debug("SocketError: " + socketError);
					internalDisconnect();
					break;

				// Output unexpected socket errors:
				default :
					logger.Warn("Unexpected socket error: " + socketError);
					break;
			}
		}

		public IConnectionEventHandler Handler
		{
			get
			{
				return Handler_;
			}
			set
			{
				Handler_ = value;
			}
		}

		public void setHandler(IConnectionEventHandler handler)
		{
			Handler = handler;
		}

		public string getRemoteAddress()
		{
			if (remoteEndPoint != null)
			{
				return "" + remoteEndPoint.ToString();
			}
			return "n/a";
		}
		#endregion Misc
    }
}
