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
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<JoinChannelResponse> JoinChannel(JoinChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<JoinChannelResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<SendMessageToChannelResponse> SendMessageToChannel(SendMessageToChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<SendMessageToChannelResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<GetChannelParticipantsResponse> GetChannelParticipants(GetChannelParticipantsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<GetChannelParticipantsResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DisconnectResponse> Disconnect(DisconnectRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DisconnectResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<LeaveChannelResponse> LeaveChannel(LeaveChannelRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<LeaveChannelResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListFriendsResponse> ListFriends(ListFriendsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListFriendsResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<AddFriendResponse> AddFriend(AddFriendRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<AddFriendResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<RemoveFriendResponse> RemoveFriend(RemoveFriendRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<RemoveFriendResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<CreateGroupResponse> CreateGroup(CreateGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<CreateGroupResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<RemoveGroupMemberResponse> RemoveGroupMember(RemoveGroupMemberRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<RemoveGroupMemberResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListGroupMembersResponse> ListGroupMembers(ListGroupMembersRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListGroupMembersResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<InviteToGroupResponse> InviteToGroup(InviteToGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<InviteToGroupResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<AcceptInvitationResponse> AcceptInvitation(AcceptInvitationRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<AcceptInvitationResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DeclineInvitationResponse> DeclineInvitation(DeclineInvitationRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DeclineInvitationResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<ListGroupsResponse> ListGroups(ListGroupsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<ListGroupsResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<PushInvitationsResponse> PushInvitations(PushInvitationsRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<PushInvitationsResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<GetGroupDataResponse> GetGroupData(GetGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<GetGroupDataResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<SetGroupDataResponse> SetGroupData(SetGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<SetGroupDataResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<DeleteGroupDataResponse> DeleteGroupData(DeleteGroupDataRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<DeleteGroupDataResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
		return retPromise.Promise;
	}

	public Promise<BroadcastToGroupResponse> BroadcastToGroup(BroadcastToGroupRequest request)
	{
		var retPromise = PromiseFactory.Current.CreateSource<BroadcastToGroupResponse>();
		mProxyClient.SendEnvelope(request, retPromise.SetResult, retPromise.SetException);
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
