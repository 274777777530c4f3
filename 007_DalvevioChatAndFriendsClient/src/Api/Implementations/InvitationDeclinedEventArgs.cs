/*
 * Event data for a declined invitation: the user who declined, the group's description and the
 * reason that came with the decline.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class InvitationDeclinedEventArgs : EventArgs
    {
        public IUser Invitee { get; private set; }
        public IGroupDescription Group { get; private set; }
        public string Reason { get; private set; }

        public InvitationDeclinedEventArgs([NotNull] IUser invitee, [NotNull] IGroupDescription group, [NotNull] string reason)
        {
            Invitee = invitee;
            Group = group;
            Reason = reason;
        }
    }
}
