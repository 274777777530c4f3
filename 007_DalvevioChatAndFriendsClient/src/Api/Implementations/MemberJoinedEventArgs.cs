/*
 * Event data for a user who joined a group; Group builds the user through the factory from the
 * invitee.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class MemberJoinedEventArgs : EventArgs
    {
        public IUser User { get; private set; }

        public MemberJoinedEventArgs([NotNull] IUser user)
        {
            User = user;
        }
    }
}
