/*
 * Wraps ClientWebSocket in a callback model. Connect, Close and Send block on the matching private
 * task, while ConnectAsync, CloseAsync and SendAsync start that task and return. A successful
 * connect raises OnOpen and then starts ReceiveLoop on the thread pool, which assembles fragmented
 * frames into whole messages and raises OnMessage for each. mSocket is set once under mStateLock
 * and never cleared, so an instance connects at most once. mCloseRaised, guarded by the same lock,
 * makes RaiseClose fire OnClose at most once, however the connection ends.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// Client side of a web socket connection over the framework's ClientWebSocket. Events are
    /// raised from the invoker fields, which subclasses expose as events (see SafeWebSocket), on
    /// the thread that did the work: Connect and Close raise theirs before they return, received
    /// messages arrive on the background receive loop.
    /// </summary>
    internal class WebSocket : IDisposable
    {
        #region Member Variables

        private readonly Uri mUrl;
        private readonly string[] mProtocols;
        /// <summary>
        /// ClientWebSocket allows only one send in progress at a time, so SendTask holds this
        /// semaphore around each SendAsync; receives run alone in ReceiveLoop.
        /// </summary>
        private readonly SemaphoreSlim mSendLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Guards the creation of mSocket and the check-and-set of mCloseRaised.
        /// </summary>
        private readonly object mStateLock = new object();
        private ClientWebSocket mSocket;
        private bool mCloseRaised;

        /// <summary>
        /// Null while nothing is attached; every raise checks for null first.
        /// </summary>
        protected EventHandler OnOpenInvoker;
        protected EventHandler<CloseEventArgs> OnCloseInvoker;
        protected EventHandler<ErrorEventArgs> OnErrorInvoker;
        protected EventHandler<MessageEventArgs> OnMessageInvoker;

        #endregion

        /// <summary>
        /// new Uri throws for malformed text, and a well-formed http or https url is rejected here,
        /// so only ws and wss reach the socket. A null protocols array becomes empty.
        /// </summary>
        public WebSocket(string url, params string[] protocols)
        {
            if (url == null)
            {
                throw new ArgumentNullException("url");
            }
            mUrl = new Uri(url);
            if (mUrl.Scheme != "ws" && mUrl.Scheme != "wss")
            {
                throw new ArgumentException("The scheme of the url must be ws or wss: " + url);
            }
            mProtocols = protocols != null ? protocols : new string[0];
        }

        /// <summary>
        /// True while the connection is open.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                // The field is read once, so the null check and the State read see the same
                // socket.
                ClientWebSocket socket = mSocket;
                return socket != null && socket.State == WebSocketState.Open;
            }
        }

        public Uri Url
        {
            get { return mUrl; }
        }

        /// <summary>
        /// Opens the connection and returns once it is open (OnOpen has been raised) or has failed
        /// (OnError has been raised).
        /// </summary>
        public void Connect()
        {
            // ConnectTask catches connection failures and reports them through events, so Connect
            // returns normally when the server is unreachable. On success the receive loop has
            // been started by the time it returns.
            ConnectTask().Wait();
        }

        public void ConnectAsync()
        {
            // The task is not kept, so the caller learns the outcome only from the events.
            Task.Run(ConnectTask);
        }

        public void Close()
        {
            // Returns after the close handshake completes or fails; OnClose has been raised either
            // way, unless it was raised earlier.
            CloseTask().Wait();
        }

        public void CloseAsync()
        {
            Task.Run(CloseTask);
        }

        public void Send(string data)
        {
            // Blocks until the send ends, and a failure is seen only through OnError. A null
            // string throws from GetBytes before SendTask runs, whereas a null byte array is
            // reported through OnError.
            SendTask(Encoding.UTF8.GetBytes(data), WebSocketMessageType.Text).Wait();
        }

        public void Send(byte[] data)
        {
            SendTask(data, WebSocketMessageType.Binary).Wait();
        }

        /// <summary>
        /// completed, if given, gets whether the data went out.
        /// </summary>
        public void SendAsync(string data, Action<bool> completed)
        {
            // Returns at once; completed runs as a continuation after SendTask finishes.
            SendAndReport(Encoding.UTF8.GetBytes(data), WebSocketMessageType.Text, completed);
        }

        public void SendAsync(byte[] data, Action<bool> completed)
        {
            SendAndReport(data, WebSocketMessageType.Binary, completed);
        }

        public void Dispose()
        {
            // Disposes the socket without a close handshake and raises no event itself.
            ClientWebSocket socket = mSocket;
            if (socket != null)
            {
                socket.Dispose();
            }
        }

        #region Connection

        private async Task ConnectTask()
        {
            ClientWebSocket socket;
            // The check and the creation happen under one lock, so two concurrent calls cannot
            // both pass the null check; the second one gets an error.
            lock (mStateLock)
            {
                if (mSocket != null)
                {
                    // Like the library it stands in for, a socket connects once.
                    RaiseError("The connection has already been started.", null);
                    return;
                }
                socket = new ClientWebSocket();
                foreach (string protocol in mProtocols)
                {
                    socket.Options.AddSubProtocol(protocol);
                }
                mSocket = socket;
            }

            try
            {
                // ConfigureAwait(false) keeps continuations off the caller's synchronization
                // context, on which Connect's blocking Wait would otherwise deadlock.
                await socket.ConnectAsync(mUrl, CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                RaiseError("Failed to connect to " + mUrl + ": " + e.Message, e);
                // A failed connect ends as an unclean close with EndpointUnavailable, after
                // OnError. Since mSocket stays set, a later Connect on this instance reports an
                // error instead of retrying.
                RaiseClose((ushort)WebSocketCloseStatus.EndpointUnavailable, e.Message, false);
                return;
            }

            if (OnOpenInvoker != null)
            {
                // Raised before the receive loop starts, so no OnMessage comes before OnOpen.
                OnOpenInvoker(this, EventArgs.Empty);
            }
            // The task is discarded; ReceiveLoop catches its own failures and reports them through
            // events.
            Task receiving = Task.Run(() => ReceiveLoop(socket));
        }

        private async Task ReceiveLoop(ClientWebSocket socket)
        {
            // A message larger than 8192 bytes arrives over several reads. Its pieces collect in
            // message until EndOfMessage, so a 20000-byte message is raised once with all 20000
            // bytes.
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            try
            {
                // Including CloseSent keeps the loop reading after a local close, so the remote's
                // closing frame is still consumed.
                while (socket.State == WebSocketState.Open || socket.State == WebSocketState.CloseSent)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // CloseReceived means the remote started the close; answering with
                        // CloseOutputAsync completes the handshake.
                        if (socket.State == WebSocketState.CloseReceived)
                        {
                            await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                        }
                        // A close frame without a status reports Empty. This path returns directly
                        // and skips the lost-connection close below.
                        RaiseClose((ushort)(result.CloseStatus ?? WebSocketCloseStatus.Empty), result.CloseStatusDescription, true);
                        return;
                    }

                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        Opcode type = result.MessageType == WebSocketMessageType.Binary ? Opcode.Binary : Opcode.Text;
                        byte[] data = message.ToArray();
                        // The stream is cleared for the next message; data is a fresh array, so
                        // handlers may keep it.
                        message.SetLength(0);
                        if (OnMessageInvoker != null)
                        {
                            OnMessageInvoker(this, new MessageEventArgs(type, data));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Once OnClose has been raised, an exception from the socket going down is
                // expected and is not reported as an error.
                if (!mCloseRaised)
                {
                    RaiseError("The connection was lost: " + e.Message, e);
                }
            }
            // Reached when the state leaves Open and CloseSent, or when a receive fails. If
            // CloseTask already raised OnClose, this call does nothing.
            RaiseClose((ushort)WebSocketCloseStatus.EndpointUnavailable, "Connection lost", false);
        }

        private async Task CloseTask()
        {
            ClientWebSocket socket = mSocket;
            // Closing a socket that never opened, or is no longer open, still raises OnClose once,
            // marked as not clean.
            if (socket == null || socket.State != WebSocketState.Open)
            {
                RaiseClose((ushort)WebSocketCloseStatus.NormalClosure, string.Empty, false);
                return;
            }
            try
            {
                await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                // wasClean is true only when CloseAsync completed the handshake. The receive loop
                // may see the same close, and whichever calls RaiseClose first wins.
                RaiseClose((ushort)WebSocketCloseStatus.NormalClosure, string.Empty, true);
            }
            catch (Exception e)
            {
                RaiseError("Failed to close the connection: " + e.Message, e);
                RaiseClose((ushort)WebSocketCloseStatus.EndpointUnavailable, e.Message, false);
            }
        }

        #endregion

        #region Sending

        private async Task<bool> SendTask(byte[] data, WebSocketMessageType type)
        {
            ClientWebSocket socket = mSocket;
            // A null array, a missing socket or a socket that is not open fails at once with an
            // error and false, before waiting on the lock.
            if (data == null || socket == null || socket.State != WebSocketState.Open)
            {
                RaiseError("The connection is not open, nothing was sent.", null);
                return false;
            }
            await mSendLock.WaitAsync().ConfigureAwait(false);
            try
            {
                // Each call sends one whole message with endOfMessage true, as a single text or
                // binary message.
                await socket.SendAsync(new ArraySegment<byte>(data), type, true, CancellationToken.None).ConfigureAwait(false);
                return true;
            }
            catch (Exception e)
            {
                RaiseError("Failed to send: " + e.Message, e);
                return false;
            }
            finally
            {
                mSendLock.Release();
            }
        }

        private void SendAndReport(byte[] data, WebSocketMessageType type, Action<bool> completed)
        {
            // t.Result is the bool from SendTask, which turns send failures into false.
            SendTask(data, type).ContinueWith(t =>
            {
                if (completed != null)
                {
                    completed(t.Result);
                }
            });
        }

        #endregion

        #region Events

        /// <summary>
        /// Handlers run synchronously on whichever thread hit the error, including the receive loop
        /// and thread-pool tasks.
        /// </summary>
        private void RaiseError(string message, Exception exception)
        {
            if (OnErrorInvoker != null)
            {
                OnErrorInvoker(this, new ErrorEventArgs(message, exception));
            }
        }

        /// <summary>
        /// OnClose is raised once per socket, whichever of close, remote close or loss comes first.
        /// </summary>
        private void RaiseClose(ushort code, string reason, bool wasClean)
        {
            // The check and the set share a lock, so the receive loop and CloseTask racing to
            // report the end produce one OnClose; the handler runs after the lock is released.
            lock (mStateLock)
            {
                if (mCloseRaised)
                {
                    return;
                }
                mCloseRaised = true;
            }
            if (OnCloseInvoker != null)
            {
                OnCloseInvoker(this, new CloseEventArgs(code, reason, wasClean));
            }
        }

        #endregion
    }
}
