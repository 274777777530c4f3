using System;
using FENREREN.Lib.WebSocketSharp;

namespace FENREREN.Core.Network
{
    /*
     * Connecting and disconnecting events
     */
    internal class WebSocketClient
    {
        private SafeWebSocket mWebSocket;

        public WebSocketClient(string server)
        {
            mWebSocket = new SafeWebSocket (server, null);
            mWebSocket.OnOpen    += new EventHandler(SocketOpen);
            mWebSocket.OnMessage += new EventHandler<FENREREN.Lib.WebSocketSharp.MessageEventArgs>(SocketMessage);
            mWebSocket.OnClose   += new EventHandler<FENREREN.Lib.WebSocketSharp.CloseEventArgs>(SocketClose);
            mWebSocket.OnError   += new EventHandler<FENREREN.Lib.WebSocketSharp.ErrorEventArgs>(SocketError);
        }

        #region Event Invokers

        private EventHandler<MessageEventArgs>      OnMessageInvoker;
        private EventHandler<ConnectionEventArgs>   OnConnectionInvoker;
        private EventHandler<ErrorEventArgs>        OnErrorInvoker;

        /// <summary>
        /// Triggered when WebSocket receives a message
        /// </summary>
        public event EventHandler<MessageEventArgs> OnMessage
        {
            add { OnMessageInvoker += value; }
            remove { OnMessageInvoker -= value;}
        }

        /// <summary>
        /// Triggered when the connection has been established OR closed.
        /// </summary>
        public event EventHandler<ConnectionEventArgs> OnConnection
        {
            add { OnConnectionInvoker += value; }
            remove { OnConnectionInvoker -= value; }
        }

        /// <summary>
        /// Triggered when an error in the websocket has occurred
        /// </summary>
        public event EventHandler<ErrorEventArgs> OnError
        {
            add { OnErrorInvoker += value; }
            remove { OnErrorInvoker -= value; }
        }

        #endregion

        /// <summary>
        /// Current connection state of the socket
        /// </summary>
        public WebSocketConnectionStatus Status { get; private set; }

        /// <summary>
        /// Connects the websocket
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if connection has been closed</exception>
        public bool Connect()
        {
            // A closed socket cannot be reopened. Callers must create a new WebSocketClient
            // instead.
            if (Status == WebSocketConnectionStatus.Closed)
            {
                throw new InvalidOperationException("Cannot reopen a socket that is closed");   
            }
            else if (Status == WebSocketConnectionStatus.Connected)
            {
                throw new InvalidOperationException("Cannot open a socket that is already connected");   
            }

            mWebSocket.Connect ();
            // Returns true only if the open event already set Status to Connected by the time
            // Connect returns.
            return (Status == WebSocketConnectionStatus.Connected);
        }

        /// <summary>
        /// Connects the websocket asynchronously
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if connection has been closed</exception>
        public void ConnectAsync()
        {
            if (Status == WebSocketConnectionStatus.Closed)
            {
                throw new InvalidOperationException("Cannot reopen a socket that is closed");   
            }
            else if (Status == WebSocketConnectionStatus.Connected)
            {
                throw new InvalidOperationException("Cannot open a socket that is already connected");   
            }

            mWebSocket.ConnectAsync();
        }

        /// <summary>
        /// Closes the server socket connection
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if connection isn't open or has already been closed</exception>
        public bool Close()
        {
            // Close is delegated only while the socket is alive. Otherwise it throws for
            // Connecting or Closed, and does nothing for any other state.
            if (mWebSocket.IsAlive)
            {
                mWebSocket.Close ();
            }
            else
            {
                if (Status == WebSocketConnectionStatus.Connecting)
                {
                    throw new InvalidOperationException("Cannot close a socket that is not connected");   
                }
                else if (Status == WebSocketConnectionStatus.Closed)
                {
                    throw new InvalidOperationException("Cannot close a socket that is already closed");   
                }
            }

            // True only if the close event fired before this returns.
            return (Status == WebSocketConnectionStatus.Closed);
        }
        /// <summary>
        /// Closes the server socket connection asynchronously
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if connection isn't open or has already been closed</exception>
        public void CloseAsync()
        {
            if (mWebSocket.IsAlive)
            {
                mWebSocket.CloseAsync ();
            }
            else
            {
                if (Status == WebSocketConnectionStatus.Connecting)
                {
                    throw new InvalidOperationException("Cannot close a socket that is not connected");   
                }
                else if (Status == WebSocketConnectionStatus.Closed)
                {
                    throw new InvalidOperationException("Cannot close a socket that is already closed");   
                }
            }
        }

        /// <summary>
        /// Sends a message through the websocket
        /// </summary>
        /// <param name="message">WebSocketMessage to send</param>
        public void SendMessage(string message)
        {
            mWebSocket.Send (message);
        }
        /// <param name="data">Byte array to send</param>
        public void SendMessage(byte[] message)
        {
            mWebSocket.Send (message);
        }
        /// <param name="data">Text data to send</param>
        public void SendMessage(WebSocketMessage message)
        {
            switch (message.Type)
            {
                case WebSocketMessageType.Binary:
                    mWebSocket.Send (message.RawData);
                    break;
                case WebSocketMessageType.Text:
                    mWebSocket.Send (message.TextData);
                    break;
                default:
                    // Unknown message types are sent as text.
                    mWebSocket.Send (message.TextData);
                    break;
            }
        }

        /// <summary>
        /// Sends a message through the websocket asynchronously
        /// </summary>
        /// <param name="message">WebSocketMessage to send</param>
        /// <param name="completed"></param>
        public void SendMessageAsync (string message, Action<bool> completed)
        {
            mWebSocket.SendAsync (message, completed);
        }
        /// <param name="data">Byte array to send</param>
        /// <param name="completed"></param>
        public void SendMessageAsync (byte[] message, Action<bool> completed)
        {
            mWebSocket.SendAsync (message, completed);
        }
        /// <param name="data">Text data to send</param>
        /// <param name="completed"></param>
        public void SendMessageAsync (WebSocketMessage message, Action<bool> completed)
        {
            switch (message.Type)
            {
                case WebSocketMessageType.Binary:
                    mWebSocket.SendAsync (message.RawData, completed);
                    break;
                case WebSocketMessageType.Text:
                    mWebSocket.SendAsync (message.TextData, completed);
                    break;
                default:
                    mWebSocket.SendAsync (message.TextData, completed);
                    break;
            }
        }

        /// <summary>
        /// Called when the WebSocket is opened
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void SocketOpen(object sender, EventArgs e)
        {
            // This is raised by the socket library, possibly off the main thread, so subscribers
            // should not touch Unity objects directly.
            Status = WebSocketConnectionStatus.Connected;
            if(OnConnectionInvoker != null)
                OnConnectionInvoker(this, new ConnectionEventArgs(Status));
        }

        /// <summary>
        /// Called when the WebSocket receives a message
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void SocketMessage(object sender, FENREREN.Lib.WebSocketSharp.MessageEventArgs e)
        {
            if(OnMessageInvoker != null)
            {
                //Convert from the FENREREN.Lib.WebSocketSharp opcode to our own opcode. Can be just test or binary.
                WebSocketMessageType type;
                object data;
                // Every non-binary opcode is reported as text, using e.Data.
                if (e.Type == FENREREN.Lib.WebSocketSharp.Opcode.Binary)
                {
                    type = WebSocketMessageType.Binary;
                    data = e.RawData;
                }
                else
                {
                    type = WebSocketMessageType.Text;
                    data = e.Data;
                }

                //Package the message from the event and invoke a new message event for the client.
                WebSocketMessage message = new WebSocketMessage(type, data);
                OnMessageInvoker(this, new MessageEventArgs(message));
            }
        }

        /// <summary>
        /// Called when the WebSocket closes
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void SocketClose(object sender, FENREREN.Lib.WebSocketSharp.CloseEventArgs e)
        {
            // Status becomes Closed permanently. Connect and ConnectAsync will throw from then on.
            Status = WebSocketConnectionStatus.Closed;
            if(OnConnectionInvoker != null)
                OnConnectionInvoker(this, new ConnectionEventArgs(Status));
        }
        /// <summary>
        /// Called when the WebSocket has an error
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void SocketError (object sender, FENREREN.Lib.WebSocketSharp.ErrorEventArgs e)
        {
            if(OnErrorInvoker != null)
            {
                // Only the library's message text is forwarded. The error does not change Status.
                OnErrorInvoker(this, new ErrorEventArgs(e.Message));
            }
        }
    }

    /// <summary>
    /// Contained what to be passed from the WebSocket OnMessage event
    /// </summary>
    internal class MessageEventArgs : System.EventArgs
    {
        /// <summary>
        /// Contents of the message
        /// </summary>
        /// <value>The message.</value>
        public WebSocketMessage Message
        {
            get;
            private set;
        }

        public MessageEventArgs(WebSocketMessage message)
        {
            Message = message;
        }
    }

    /// <summary>
    /// Parameters to be passed from the WebSocket connection event.
    /// Event happens when the websocket is disconnected or connected.
    /// </summary>
    internal class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the status of the current WebSocket connection.
        /// </summary>
        /// <value>The status.</value>
        public WebSocketConnectionStatus Status
        {
            get;
            private set;
        }

        public ConnectionEventArgs(WebSocketConnectionStatus status)
        {
            Status = status;
        }
    }

    /// <summary>
    /// Parameters to be passed when an error in the WebSocket has occurred
    /// </summary>
    internal class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the reason of the error.
        /// </summary>
        /// <value>The reason for the error event.</value>
        public string Reason
        {
            get;
            private set;
        }
        internal ErrorEventArgs(string reason)
        {
            Reason = reason;
        }
    }

    /// <summary>
    /// Our own container class for messages used to internally consistent socket message package between different platforms. 
    /// For instance, there is a mismatch in opcode between x86 and web plaforms.
    /// WebSocketMessageType is our own OpCode.
    /// </summary>
    internal class WebSocketMessage
    {
        /// <summary>
        /// Gets the type of the websocket message.
        /// </summary>
        /// <value>The type.</value>
        public WebSocketMessageType Type
        {
            get;
            set; 
        }

        /// <summary>
        /// Gets the text data of the websocket message
        /// </summary>
        /// <value>The text data.</value>
        public string TextData
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the raw data of the websocket message
        /// </summary>
        /// <value>The raw data.</value>
        public byte[] RawData
        {
            get;
            set;
        }

        public WebSocketMessage(WebSocketMessageType type, object data)
        {
            Type = type;
            switch (Type)
            {
                case WebSocketMessageType.Binary:
                    // The data must match Type, or this cast throws InvalidCastException.
                    RawData = (byte[])data;
                    break;
                case WebSocketMessageType.Text:
                    TextData = (string)data;
                    break;
                default:
                    TextData = (string)data;
                    break;
            }
        }
    }
}
