/*
 * An invitation to a group that the local user can accept or decline through the session's group
 * web service. Both calls read SessionContext, so it must be set before either is used.
 */
using System;
using System.Collections.Generic;

using Dalvevio.ChatAndFriends.Client.Api.Interfaces;
using Dalvevio.ChatAndFriends.Client.Api.SessionRelated;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    internal sealed class Invitation : IInvitation
    {
        internal SessionContext SessionContext { get; set; }

        internal int Id { get; set; }
        public IGroupDescription GroupDescription { get; internal set; }
        public IUser Inviter { get; internal set; }
        public IDictionary<string, object> GroupData { get; internal set; }
        public DateTime Timestamp { get; internal set; }

        /// <summary>
        /// A response code other than Success rejects the returned promise with a
        /// ChatAndFriendsException whose message is the code's name. On success, the channel object
        /// is created from the group data's channel name, and then the group object for it.
        /// Transport errors are forwarded unchanged.
        /// </summary>
        public IPromise<IGroup> Accept()
        {
            var wrappingPromise = new Promise<IGroup>();
            SessionContext.WebServices.Groups.AcceptInvitation(Id).Then(p =>
            {
                if (p.Value.Code != AcceptInvitationResultCode.Success)
                {
                    wrappingPromise.Set(new Interfaces.ChatAndFriendsException(p.Value.Code.ToString()));
                    return;
                }
                wrappingPromise.Set(
                    SessionContext.GroupsManager.CreateLocalObject(p.Value.GroupData, SessionContext.ChannelManager.CreateLocalObject(p.Value.GroupData.ChannelName)));
            }).OnError(p =>
            {
                wrappingPromise.Set(p.Error);
            });
            return wrappingPromise;
        }

        /// <summary>
        /// Decline passes the invitation id and reason and reduces the response to its code.
        /// </summary>
        public IPromise<DeclineInvitationResultCode> Decline(string reason)
        {
            return SessionContext.WebServices.Groups.DeclineInvitation(Id, reason).ForwardTo(p => p.Code);
        }
    }
}
