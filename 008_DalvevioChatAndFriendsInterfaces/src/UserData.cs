using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class UserData
    {
        /// <summary>
        /// Friendship state is carried by FriendshipOrigin, not by a separate flag.
        /// </summary>
        public Guid AccountId { get; set; }
        public ProfileData ProfileData { get; set; }
        public Boolean IsOnline { get; set; }

        /// <summary>
        ///     If this property is null, then friendship wasn't established
        ///     If this property is empty, friendship was established by direct reference from server side
        /// </summary>
        public String FriendshipOrigin { get; set; }
    }
}
