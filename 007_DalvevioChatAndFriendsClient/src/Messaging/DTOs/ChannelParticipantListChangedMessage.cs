/*
 * Dispatched message naming the account by which a named channel's participant list changed, with
 * the kind of change in Action.
 */
using System;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class ChannelParticipantListChangedMessage : Message
    {
        public Guid AccountId { get; set; }
        public string ChannelName { get; set; }
        public NotifyCollectionChangedAction Action { get; set; }
    }
}
