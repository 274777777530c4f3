/*
 * Message holding a string Data payload, the time it was sent, its group, and a sender id that may
 * be null.
 */
using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class BroadcastDataMessage : Message
    {
        public Guid? SenderId { get; set; }
        public string Data { get; set; }
        public DateTime TimeSent { get; set; }
        public GroupData Group { get; set; }
    }
}
