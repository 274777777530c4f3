using System;
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api
{
    /// <summary>
    /// Represents an invitation to join a group.
    /// </summary>
    [PublicAPI]
    public interface IInvitation
    {
        /// <summary>
        /// Gets the group description the invitation is related to.
        /// </summary>
        IGroupDescription GroupDescription { get; }

        /// <summary>
        /// Gets the user who created the invitation.
        /// </summary>
        IUser Inviter { get; }

        /// <summary>
        /// Gets the group's data if any defined in the invitation.
        /// </summary>
        IDictionary<string, object> GroupData { get; }

        /// <summary>
        /// Gets the time when the invitation was created.
        /// </summary>
        DateTime Timestamp { get; }

        /// <summary>
        /// Accepts an invitation allowing to join a group.
        /// </summary>
        IPromise<IGroup> Accept();

        /// <summary>
        /// Declines an invitation specifying a reason.
        /// </summary>
        IPromise<DeclineInvitationResultCode> Decline(string reason);
    }
}
