// Generated Code by TeltaTro.Generator


using TeltaTro.ChatAndFriends.Client.DTOs;


using System.Collections.Generic;
using Dalvevio.Core.Compatibility.NewPromises;
using TeltaTro.Common.ServiceCommunication;

using System.CodeDom.Compiler;
using TeltaTro.Client;

// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming

namespace TeltaTro.ChatAndFriends.Client
{
[GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
public sealed class ChatAndFriendsCommunication : IChatAndFriendsCommunication, IChatAndFriendsEventListener
{
	private readonly ITeltaTroClient mProxyClient;
	private readonly List<IChatAndFriendsEventListener> mListeners;

	public ChatAndFriendsCommunication(ITeltaTroClient proxyClient)
	{
		mProxyClient = proxyClient;
		mListeners = new List<IChatAndFriendsEventListener>();
	}

	public Promise<ConnectResponse> Connect(ConnectRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ConnectResponse>();
		mProxyClient.SendEnvelope<ConnectResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<JoinChannelResponse> JoinChannel(JoinChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<JoinChannelResponse>();
		mProxyClient.SendEnvelope<JoinChannelResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<SendMessageToChannelResponse> SendMessageToChannel(SendMessageToChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<SendMessageToChannelResponse>();
		mProxyClient.SendEnvelope<SendMessageToChannelResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<GetChannelParticipantsResponse> GetChannelParticipants(GetChannelParticipantsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<GetChannelParticipantsResponse>();
		mProxyClient.SendEnvelope<GetChannelParticipantsResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DisconnectResponse> Disconnect(DisconnectRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DisconnectResponse>();
		mProxyClient.SendEnvelope<DisconnectResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<LeaveChannelResponse> LeaveChannel(LeaveChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<LeaveChannelResponse>();
		mProxyClient.SendEnvelope<LeaveChannelResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListFriendsResponse> ListFriends(ListFriendsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListFriendsResponse>();
		mProxyClient.SendEnvelope<ListFriendsResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<AddFriendResponse> AddFriend(AddFriendRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<AddFriendResponse>();
		mProxyClient.SendEnvelope<AddFriendResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<RemoveFriendResponse> RemoveFriend(RemoveFriendRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<RemoveFriendResponse>();
		mProxyClient.SendEnvelope<RemoveFriendResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<CreateGroupResponse> CreateGroup(CreateGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<CreateGroupResponse>();
		mProxyClient.SendEnvelope<CreateGroupResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<RemoveGroupMemberResponse> RemoveGroupMember(RemoveGroupMemberRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<RemoveGroupMemberResponse>();
		mProxyClient.SendEnvelope<RemoveGroupMemberResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListGroupMembersResponse> ListGroupMembers(ListGroupMembersRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListGroupMembersResponse>();
		mProxyClient.SendEnvelope<ListGroupMembersResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<InviteToGroupResponse> InviteToGroup(InviteToGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<InviteToGroupResponse>();
		mProxyClient.SendEnvelope<InviteToGroupResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<AcceptInvitationResponse> AcceptInvitation(AcceptInvitationRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<AcceptInvitationResponse>();
		mProxyClient.SendEnvelope<AcceptInvitationResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DeclineInvitationResponse> DeclineInvitation(DeclineInvitationRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DeclineInvitationResponse>();
		mProxyClient.SendEnvelope<DeclineInvitationResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListGroupsResponse> ListGroups(ListGroupsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListGroupsResponse>();
		mProxyClient.SendEnvelope<ListGroupsResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<PushInvitationsResponse> PushInvitations(PushInvitationsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<PushInvitationsResponse>();
		mProxyClient.SendEnvelope<PushInvitationsResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<GetGroupDataResponse> GetGroupData(GetGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<GetGroupDataResponse>();
		mProxyClient.SendEnvelope<GetGroupDataResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<SetGroupDataResponse> SetGroupData(SetGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<SetGroupDataResponse>();
		mProxyClient.SendEnvelope<SetGroupDataResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DeleteGroupDataResponse> DeleteGroupData(DeleteGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DeleteGroupDataResponse>();
		mProxyClient.SendEnvelope<DeleteGroupDataResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<BroadcastToGroupResponse> BroadcastToGroup(BroadcastToGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<BroadcastToGroupResponse>();
		mProxyClient.SendEnvelope<BroadcastToGroupResponse>(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public void OnMessage(MessageEventParameters parameters)
	{
		foreach (var listener in mListeners)
		{
			listener.OnMessage(parameters);
		}
	}

        public void RegisterListener(IChatAndFriendsEventListener listener)
        {
            mListeners.Add(listener);
        }

        public void UnregisterListener(IChatAndFriendsEventListener listener)
        {
            mListeners.Remove(listener);
        }





}
}
