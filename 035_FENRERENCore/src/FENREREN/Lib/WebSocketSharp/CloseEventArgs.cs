using System;

namespace FENREREN.Lib.WebSocketSharp
{
    /// <summary>
    /// Close status code and reason of a connection that has been closed.
    /// </summary>
    internal class CloseEventArgs : EventArgs
    {
        internal CloseEventArgs(ushort code, string reason, bool wasClean)
        {
            Code = code;
            Reason = reason != null ? reason : string.Empty;
            WasClean = wasClean;
        }

        public ushort Code { get; private set; }

        public string Reason { get; private set; }

        public bool WasClean { get; private set; }
    }
}
