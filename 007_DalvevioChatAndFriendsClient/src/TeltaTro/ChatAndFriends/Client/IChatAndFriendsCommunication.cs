/*
 * Declares the public request-response surface for chat and friends, where each operation takes a
 * request object and returns a promise of the matching response type. It covers connection,
 * channels, friends, groups, invitations and group data. Event messages go to registered listeners
 * instead of coming back as responses.
 */
using Dalvevio.Core.Compatibility.NewPromises;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace TeltaTro.ChatAndFriends.Client
{
    public interface IChatAndFriendsCommunication
    {
        Promise<ConnectResponse> Connect(ConnectRequest request);

        /// <summary>
        /// Channel operations follow: join, send a message, list participants and, after
        /// Disconnect, leave.
        /// </summary>
        Promise<JoinChannelResponse> JoinChannel(JoinChannelRequest request);

        Promise<SendMessageToChannelResponse> SendMessageToChannel(SendMessageToChannelRequest request);

        Promise<GetChannelParticipantsResponse> GetChannelParticipants(GetChannelParticipantsRequest request);

        Promise<DisconnectResponse> Disconnect(DisconnectRequest request);

        Promise<LeaveChannelResponse> LeaveChannel(LeaveChannelRequest request);

        /// <summary>
        /// Friend operations: list, add and remove.
        /// </summary>
        Promise<ListFriendsResponse> ListFriends(ListFriendsRequest request);

        Promise<AddFriendResponse> AddFriend(AddFriendRequest request);

        Promise<RemoveFriendResponse> RemoveFriend(RemoveFriendRequest request);

        /// <summary>
        /// Group operations: create, remove a member, list members, invite, accept or decline
        /// invitations, list groups and push invitations.
        /// </summary>
        Promise<CreateGroupResponse> CreateGroup(CreateGroupRequest request);

        Promise<RemoveGroupMemberResponse> RemoveGroupMember(RemoveGroupMemberRequest request);

        Promise<ListGroupMembersResponse> ListGroupMembers(ListGroupMembersRequest request);

        Promise<InviteToGroupResponse> InviteToGroup(InviteToGroupRequest request);

        Promise<AcceptInvitationResponse> AcceptInvitation(AcceptInvitationRequest request);

        Promise<DeclineInvitationResponse> DeclineInvitation(DeclineInvitationRequest request);

        Promise<ListGroupsResponse> ListGroups(ListGroupsRequest request);

        Promise<PushInvitationsResponse> PushInvitations(PushInvitationsRequest request);

        /// <summary>
        /// Group data operations: get, set and delete stored entries, or broadcast to the group.
        /// </summary>
        Promise<GetGroupDataResponse> GetGroupData(GetGroupDataRequest request);

        Promise<SetGroupDataResponse> SetGroupData(SetGroupDataRequest request);

        Promise<DeleteGroupDataResponse> DeleteGroupData(DeleteGroupDataRequest request);

        Promise<BroadcastToGroupResponse> BroadcastToGroup(BroadcastToGroupRequest request);

        /// <summary>
        /// Registered listeners receive event messages through OnMessage; unregister the same
        /// instance to stop delivery.
        /// </summary>
        void RegisterListener(IChatAndFriendsEventListener listener);

        void UnregisterListener(IChatAndFriendsEventListener listener);
    }

    /// <summary>
    /// Callback contract for event messages delivered outside the request-response calls.
    /// </summary>
    public interface IChatAndFriendsEventListener
    {
        void OnMessage(MessageEventParameters parameters);
    }
}
