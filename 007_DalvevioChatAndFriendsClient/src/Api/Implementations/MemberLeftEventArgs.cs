/*
 * Event data for a member who left a group: the account id from the leave message and the reason
 * given.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class MemberLeftEventArgs : EventArgs
    {
        public Guid PlayerWhoLeftGroup { get; set; }
        public string Reason { get; set; }

        public MemberLeftEventArgs(Guid playerWhoLeftGroup, [NotNull] string reason)
        {
            PlayerWhoLeftGroup = playerWhoLeftGroup;
            Reason = reason;
        }
    }
}
