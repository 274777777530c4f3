/*
 * Event data pairing a serialized payload string with a numeric id, both freely settable.
 */
using System;

namespace RENSAREN.Client.Interfaces.Events
{
    public class MessageResponseEventArgs : EventArgs
    {
        public string SerializedData { get; set; }
        public ulong Id { get; set; }
    }
}
