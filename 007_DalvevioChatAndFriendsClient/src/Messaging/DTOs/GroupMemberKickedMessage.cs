using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging.DTOs
{
    [DataOnlyObject]
    public sealed class GroupMemberKickedMessage : Message
    {
        /// <summary>
        /// Use the IDs to fetch the actual models when you need it.
        /// Please note that playerWhoWasKicked or playerWhoKicked can be the current user, but they can also be someone else.
        /// Returns the user ID of the player who got kicked from the group.
        /// </summary>
        public Guid PlayerWhoWasKicked { get; set; }

        /// <summary>
        /// Use the IDs to fetch the actual models when you need it.
        /// Please note that playerWhoWasKicked or playerWhoKicked can be the current user, but they can also be someone else.
        /// Returns the user ID of the player who kicked someone from the group. Null means that it was a server action.
        /// </summary>
        public Guid? PlayerWhoKicked { get; set; }

        /// <summary>
        /// The group the player was kicked from.
        /// </summary>
        public GroupData Group { get; set; }

        public string Reason { get; set; }
    }
}
