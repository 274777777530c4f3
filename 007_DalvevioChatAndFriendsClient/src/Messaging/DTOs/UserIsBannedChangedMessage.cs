/*
 * Data object reporting a change to a user's banned flag, carrying the new IsBanned value for the
 * given UserId.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class UserIsBannedChangedMessage : Message
    {
        public bool IsBanned { get; set; }

        public Guid UserId { get; set; }
    }
}
