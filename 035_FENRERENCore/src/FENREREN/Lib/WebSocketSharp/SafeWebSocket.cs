using System;

namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// WebSocketSharp compatability patch for multithreading in Unity.
    /// </summary>
    internal class SafeWebSocket : WebSocket 
    {
        public SafeWebSocket(string url, params string[] protocols): base (url, protocols){}

        /// <summary>
        /// Occurs when the WebSocket connection has been closed.
        /// </summary>
        public event EventHandler<CloseEventArgs> OnClose
        {
         	add { OnCloseInvoker += value; }
         	remove { OnCloseInvoker -= value; }
        }

        /// <summary>
        /// Occurs when the WebSocket has got an error.
        /// </summary>
        public event EventHandler<ErrorEventArgs> OnError
        {
            add { OnErrorInvoker += value; }
            remove { OnErrorInvoker -= value; }
        }

        /// <summary>
        /// Occurs when the WebSocket receives a message.
        /// </summary>
        public event EventHandler<MessageEventArgs> OnMessage
        {
            add { OnMessageInvoker += value; }
            remove { OnMessageInvoker -= value; }
        }

        /// <summary>
        /// Occurs when the WebSocket connection has been established.
        /// </summary>
        public event EventHandler OnOpen
        {
            add { OnOpenInvoker += value; }
            remove { OnOpenInvoker -= value; }
        }
    }
}
