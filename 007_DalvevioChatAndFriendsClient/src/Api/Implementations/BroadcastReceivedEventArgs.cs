/*
 * Event data for one broadcast received by a group: the optional sender id, the payload already
 * deserialized by the group's serializer, and the send time.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class BroadcastReceivedEventArgs : EventArgs
    {
        public Guid? SenderId { get; private set; }
        public object Data { get; private set; }
        public DateTime TimeSent { get; private set; }

        public BroadcastReceivedEventArgs(Guid? senderId, [NotNull] object data, DateTime timeSent)
        {
            SenderId = senderId;
            Data = data;
            TimeSent = timeSent;
        }
    }
}
