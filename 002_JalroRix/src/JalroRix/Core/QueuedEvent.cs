/*
 * Holds one queued event: its kind plus optional payload values (a message reader, a number and a
 * string), which default to null or zero when not given.
 */
using System;
using TormeTo.Protocol;

namespace JalroRix.Core 
{
    class QueuedEvent 
    {
        public QueuedEventType Type;
        
        public MessageReader Reader;

        public uint Number;

        public string Data_String;

        public QueuedEvent(QueuedEventType type, MessageReader messageReader = null, uint number = 0, string data_string = null)
        {
            Type = type;
            Number = number;
            Reader = messageReader;
            Data_String = data_string;
        }
    }
}
