/*
 * Event data for an accepted invitation: the user who accepted and the description of the group
 * they joined.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class InvitationAcceptedEventArgs : EventArgs
    {
        public IUser Invitee { get; private set; }

        public IGroupDescription Group { get; private set; }

        public InvitationAcceptedEventArgs([NotNull] IUser invitee, [NotNull] IGroupDescription group)
        {
            Invitee = invitee;
            Group = group;
        }
    }
}
