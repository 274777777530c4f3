/*
 * Event data carrying a batch of received invitations as a read-only view.
 */
using System;
using System.Collections.ObjectModel;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class InvitationsReceivedEventArgs : EventArgs
    {
        public ReadOnlyCollection<IInvitation> Invitations { get; private set; }

        public InvitationsReceivedEventArgs([NotNull] Collection<IInvitation> invitations)
        {
            // ReadOnlyCollection wraps the given collection without copying it, so later changes
            // to the source still show through.
            Invitations = new ReadOnlyCollection<IInvitation>(invitations);
        }
    }
}
