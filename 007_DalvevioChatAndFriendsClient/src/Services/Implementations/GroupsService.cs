/*
 * Client for the server's group endpoints, covering group creation and listing, membership and
 * invitations. Each method packs its arguments into a request object or a path and issues a GET or
 * POST through the async REST client. It then passes the ServerResult promise to the result
 * extractor. GetResult yields the typed payload, and GetNothing is used where the server returns
 * none. The service holds only its two injected collaborators and no state shared between calls,
 * so the methods do not depend on being called in any order.
 */
namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
  using System;
  using System.Globalization;

  using Dalvevio.ChatAndFriends.Interfaces.DTOs;
  using Dalvevio.Core.Compatibility.Interfaces;
  using Dalvevio.Core.Compatibility.Networking;
  using Dalvevio.Core.Compatibility.Promises;

  internal sealed class GroupsService : IGroupsService
  {
    #region Properties

    internal IAsyncSafeRestClient RestClient { get; private set; }

    internal IServerResultExtractor ServerResultExtractor { get; private set; }

    #endregion

    #region Public methods

    public GroupsService(IAsyncSafeRestClient restClient, IServerResultExtractor serverResultExtractor)
    {
      RestClient = restClient;
      this.ServerResultExtractor = serverResultExtractor;
    }

    public IPromise<GroupData> Create(string groupName, int capacity, bool isPersistant)
    {
      // The parameter isPersistant is copied into the DTO's IsPersistent field. The capacity is
      // passed through without any check in this method.
      var requestArgs = new CreateGroupArgs { GroupName = groupName, Capacity = capacity, IsPersistent = isPersistant };
      var serverResultPromise = RestClient.SafePost<CreateGroupArgs, ServerResult<GroupData>>(new Uri("Groups/Create", UriKind.Relative), requestArgs);
      // The server's reply to a create carries the new group's GroupData, which GetResult unwraps.
      IPromise<GroupData> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<GroupData[]> GetGroups()
    {
      // Listing takes no arguments and uses a fixed path.
      var serverResultPromise = RestClient.SafeGet<ServerResult<GroupData[]>>(new Uri("Groups/Get", UriKind.Relative));

      IPromise<GroupData[]> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<Guid[]> GetGroupMembers(int groupId)
    {
      // The group id is formatted with the invariant culture into the path. Members come back as
      // Guid identity hashes, the same kind of value that Invite and RemoveMember take.
      string relativeUri = string.Format(
        CultureInfo.InvariantCulture,
        "Groups/{0}/Participants",
        groupId);
      var serverResultPromise = RestClient.SafeGet<ServerResult<Guid[]>>(new Uri(relativeUri, UriKind.Relative));
      IPromise<Guid[]> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<AcceptInvitationResult> AcceptInvitation(int id)
    {
      // The number sent here is an invitation id rather than a group id, wrapped in
      // InvitationArgs.
      var requestArgs = new InvitationArgs { InvitationId = id };
      var serverResultPromise = RestClient.SafePost<InvitationArgs, ServerResult<AcceptInvitationResult>>(
        new Uri("Groups/AcceptInvitation", UriKind.Relative),
        requestArgs);
      IPromise<AcceptInvitationResult> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<DeclineInvitationResult> DeclineInvitation(int id, string reason)
    {
      // The decline carries a free-text reason together with the invitation id.
      var requestArgs = new DeclineInvitationArgs { InvitationId = id, Reason = reason };
      var serverResultPromise = RestClient.SafePost<DeclineInvitationArgs, ServerResult<DeclineInvitationResult>>(
        new Uri("Groups/DeclineInvitation", UriKind.Relative),
        requestArgs);
      IPromise<DeclineInvitationResult> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<InviteResult> Invite(int groupId, Guid inviteeHash)
    {
      // The invitee is given by Guid identity hash, the same form GetGroupMembers returns.
      var requestArgs = new InviteGroupArgs { GroupId = groupId, Invitee = inviteeHash };
      var serverResultPromise = RestClient.SafePost<InviteGroupArgs, ServerResult<InviteResult>>(new Uri("Groups/Invite", UriKind.Relative), requestArgs);
      IPromise<InviteResult> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    public IPromise<Nothing> PushInvitations()
    {
      // This is a GET with no arguments and no payload back. The caller only learns, through the
      // Nothing promise, that the call completed.
      var serverResultPromise = RestClient.SafeGet<ServerResult>(new Uri("Groups/Invitations/Push", UriKind.Relative));
      IPromise<Nothing> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetNothing);

      return getResultPromise;
    }

    public IPromise<LeaveGroupResult> RemoveMember(int groupId, string reason, Guid removedUserHash)
    {
      // The removed user is named by identity hash and the reason travels with the request. The
      // outcome is reported as a LeaveGroupResult.
      var requestArgs = new RemoveGroupMemberArgs { GroupId = groupId, Reason = reason, UserIdentityHash = removedUserHash };
      var serverResultPromise = RestClient.SafePost<RemoveGroupMemberArgs, ServerResult<LeaveGroupResult>>(new Uri("Groups/RemoveMember", UriKind.Relative), requestArgs);
      IPromise<LeaveGroupResult> getResultPromise = this.ServerResultExtractor.Peel(serverResultPromise, PeelingSelectors.GetResult);

      return getResultPromise;
    }

    #endregion
  }
}
