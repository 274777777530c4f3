/*
 * Event arguments carrying a string payload that is set only through the constructor and read-only
 * afterwards.
 */
using System;

namespace RENSAREN.Client.Events
{
    public class ResponseEventArgs : EventArgs
    {
        public string Payload
        {
            get;
            private set;
        }

        public ResponseEventArgs(string payload)
        {
            Payload = payload;
        }
    }
}
