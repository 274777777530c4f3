/*
 * Event data holding one payload string, set through the constructor and read-only afterwards.
 */
using System;

namespace RENSAREN.Client.Interfaces.Events
{
    public class ResponseEventArgs : EventArgs
    {
        public ResponseEventArgs(string payload)
        {
            Payload = payload;
        }

        public string Payload { get; private set; }
    }
}
