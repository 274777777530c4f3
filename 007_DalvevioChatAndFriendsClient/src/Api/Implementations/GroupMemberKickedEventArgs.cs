/*
 * Event data for a member removed from a group by another player. The constructor takes the kicker
 * before the kicked player, which is the reverse of the property order.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class GroupMemberKickedEventArgs : EventArgs
    {
        public Guid PlayerWhoWasKicked { get; private set; }

        /// <summary>
        /// The kicker is optional, while the kicked player always has an id.
        /// </summary>
        [CanBeNull]
        public Guid? PlayerWhoKicked { get; private set; }

        public string Reason { get; private set; }
        public IGroupDescription GroupDescription { get; private set; }

        public GroupMemberKickedEventArgs([CanBeNull] Guid? playerWhoKicked, Guid playerWhoWasKicked, [NotNull] IGroupDescription groupDescription, [NotNull] string reason)
        {
            GroupDescription = groupDescription;
            PlayerWhoWasKicked = playerWhoWasKicked;
            PlayerWhoKicked = playerWhoKicked;
            Reason = reason;
        }
    }
}
