/*
 * Declares promise-based group management: creating groups, listing groups and member Guids,
 * handling invitations and removing members.
 */
using System;
using Dalvevio.ChatAndFriends.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface IGroupsService
    {
        /// <summary>
        /// Takes a capacity and a persistence flag along with the name.
        /// </summary>
        IPromise<GroupData> Create(string groupName, int capacity, bool isPersistant);

        IPromise<GroupData[]> GetGroups();

        IPromise<Guid[]> GetGroupMembers(int groupId);

        IPromise<AcceptInvitationResult> AcceptInvitation(int id);

        IPromise<DeclineInvitationResult> DeclineInvitation(int id, string reason);

        IPromise<InviteResult> Invite(int groupId, Guid inviteeHash);

        IPromise<Nothing> PushInvitations();

        /// <summary>
        /// Removal takes a reason plus the removed user's hash and yields a leave-group result.
        /// </summary>
        IPromise<LeaveGroupResult> RemoveMember(int groupId, string reason, Guid removedUserHash);
    }
}
