/*
 * Creates and lists groups, lists members, and handles invitations and member removal through the
 * communication channel. Each public method fills in a request and hands the deferred call to the
 * shared promise error wrapper, with a converter for the reply. The invitation and removal replies
 * carry their result code as a string, and the converters turn it into the client enum by name.
 * Group and member data are mapped by Convert or, for members, reduced to account ids.
 */
using System;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.ChatAndFriends.Interfaces;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Promises;
using TeltaTro.ChatAndFriends.Client;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class MessagingGroupsService : IGroupsService
    {
        private readonly IChatAndFriendsCommunication mCommunication;
        private readonly IPromiseErrorWrapper mPromiseErrorWrapper;

        public MessagingGroupsService(IChatAndFriendsCommunication communication, IPromiseErrorWrapper promiseErrorWrapper)
        {
            mCommunication = communication;
            mPromiseErrorWrapper = promiseErrorWrapper;
        }

        public IPromise<GroupData> Create(string groupName, int capacity, bool isPersistant)
        {
            var request = new CreateGroupRequest()
                          {
                              GroupName = groupName,
                              Capacity = capacity,
                              IsPersistent = isPersistant,
                          };
            // Convert maps the created group's GroupData in the reply to the client GroupData.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.CreateGroup(request), r => r.GroupData.Convert());
        }

        public IPromise<GroupData[]> GetGroups()
        {
            // Group listing takes no arguments, so a new empty request is sent on each call.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.ListGroups(new ListGroupsRequest()), r => r.Groups.Convert());
        }

        public IPromise<Guid[]> GetGroupMembers(int groupId)
        {
            var request = new ListGroupMembersRequest()
                          {
                              GroupId = groupId
                          };
            // Only each member's AccountId is kept. A reply with no members gives an empty Guid
            // array.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.ListGroupMembers(request), r => r.Members.Select(m => m.AccountId).ToArray());
        }

        public IPromise<AcceptInvitationResult> AcceptInvitation(int id)
        {
            var request = new AcceptInvitationRequest()
                          {
                              InvitationId = id
                          };
            // TransformAcceptInvitationResult builds both the code and the joined group's data
            // from one reply.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.AcceptInvitation(request), TransformAcceptInvitationResult);
        }

        /// <summary>
        /// Enum.Parse matches the ResultCode string against enum member names with case. A name
        /// that matches nothing throws ArgumentException. A digit string such as "3" parses to the
        /// value 3 even if no member has it.
        /// </summary>
        private AcceptInvitationResult TransformAcceptInvitationResult(AcceptInvitationResponse reponse)
        {
            return new AcceptInvitationResult
                   {
                       Code = (AcceptInvitationResultCode)Enum.Parse(typeof(AcceptInvitationResultCode), reponse.ResultCode),
                       GroupData = reponse.GroupData.Convert()
                   };
        }

        public IPromise<DeclineInvitationResult> DeclineInvitation(int id, string reason)
        {
            var request = new DeclineInvitationRequest()
                          {
                              InvitationId = id,
                              Reason = reason
                          };
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.DeclineInvitation(request), TransformDeclineInvitationResult);
        }

        /// <summary>
        /// Only the code is read from the decline reply; Enum.Parse handles the string as in
        /// TransformAcceptInvitationResult.
        /// </summary>
        private DeclineInvitationResult TransformDeclineInvitationResult(DeclineInvitationResponse response)
        {
            return new DeclineInvitationResult
                   {
                       Code = (DeclineInvitationResultCode)Enum.Parse(typeof(DeclineInvitationResultCode), response.ResultCode)
                   };
        }

        public IPromise<InviteResult> Invite(int groupId, Guid inviteeHash)
        {
            var request = new InviteToGroupRequest()
                          {
                              GroupId = groupId,
                              InviteeId = inviteeHash
                          };
            // The invitee Guid is sent as InviteeId; the reply code is parsed by
            // TransformInviteResult.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.InviteToGroup(request), TransformInviteResult);
        }

        private static InviteResult TransformInviteResult(InviteToGroupResponse response)
        {
            return new InviteResult
                   {
                       Code = (InviteResultCode)Enum.Parse(typeof(InviteResultCode), response.ResultCode)
                   };
        }

        /// <summary>
        /// Sends an empty PushInvitationsRequest, and the promise yields only Nothing.
        /// </summary>
        public IPromise<Nothing> PushInvitations()
        {
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.PushInvitations(new PushInvitationsRequest()));
        }

        /// <summary>
        /// Removal is reported with the LeaveGroupResult type, so its code enum is
        /// LeaveGroupResultCode.
        /// </summary>
        public IPromise<LeaveGroupResult> RemoveMember(int groupId, string reason, Guid removedUserHash)
        {
            var request = new RemoveGroupMemberRequest()
                          {
                              GroupId = groupId,
                              MemberId = removedUserHash,
                              Reason = reason
                          };
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.RemoveGroupMember(request), TransformLeaveGroupResult);
        }

        /// <summary>
        /// The removal reply's string code is parsed into LeaveGroupResultCode, with the same
        /// Enum.Parse rules as the other converters.
        /// </summary>
        private static LeaveGroupResult TransformLeaveGroupResult(RemoveGroupMemberResponse response)
        {
            return new LeaveGroupResult
                   {
                       Code = (LeaveGroupResultCode)Enum.Parse(typeof(LeaveGroupResultCode), response.ResultCode)
                   };
        }
    }
}
