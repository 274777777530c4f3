using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupMemberLeftMessage : Message
    {
        /// <summary>
        /// Use it to fetch the actual user models when you need it.
        /// Please note that playerWhoLeftGroup can be the current user, but it's most likely someone else.
        /// Returns the user ID of the player who just left the group.
        /// </summary>
        public Guid PlayerWhoLeftGroup { get; set; }

        /// <summary>
        /// The group the player left.
        /// </summary>
        public GroupData Group { get; set; }

        public string Reason { get; set; }
    }
}
