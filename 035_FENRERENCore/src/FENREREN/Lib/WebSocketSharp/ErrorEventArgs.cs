using System;

namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// Error message of the socket, with the exception that caused it if there was one.
    /// </summary>
    internal class ErrorEventArgs : EventArgs
    {
        internal ErrorEventArgs(string message, Exception exception = null)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; private set; }

        public Exception Exception { get; private set; }
    }
}
