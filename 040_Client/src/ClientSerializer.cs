/*
 * Holds, in one part of a protobuf-net TypeModel subclass, a static table that ties each client
 * data-transfer type of the account system and of the chat-and-friends system to an integer code.
 * The codes come from those systems' operation-code and event-code enums, cast to int, so one
 * table covers both systems. A request, its response and any related event type usually share one
 * code, so a code on its own does not pick out a single type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

using AccountSystemDTO = TeltaTro.AccountSystem.Client.DTO;
using ChatAndFriendsDTO = TeltaTro.ChatAndFriends.Client.DTO;

public sealed partial class ClientSerializer : TypeModel
{
    /// <summary>
    /// Keys are exact Type objects, so a lookup matches only the listed class and not a subclass of
    /// it. Values are enum members cast to int, and most pairs share a value: LoginRequest and
    /// LoginResponse both map to ClientOperationCodes.Login, while UserInfoRequest,
    /// UserInfoResponse and UserInfoEventResponse all map to UserInfo. A few non-event types take
    /// event codes, such as PhotonIDPickResponse mapping to ClientEventCodes.PhotonIDPickEvent. The
    /// collection initializer calls Add for each entry, so listing a type twice throws when the
    /// static field is initialized, and the class then fails on its first use.
    /// </summary>
    static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>{
		// Account System
		{typeof(AccountSystemDTO.LoginRequest), (int)AccountSystemDTO.ClientOperationCodes.Login},
		{typeof(AccountSystemDTO.LoginResponse), (int)AccountSystemDTO.ClientOperationCodes.Login},
		{typeof(AccountSystemDTO.RegisterRequest), (int)AccountSystemDTO.ClientOperationCodes.Registration},
		{typeof(AccountSystemDTO.RegisterResponse), (int)AccountSystemDTO.ClientOperationCodes.Registration},
		{typeof(AccountSystemDTO.UserInfoRequest), (int)AccountSystemDTO.ClientOperationCodes.UserInfo},
		{typeof(AccountSystemDTO.UserInfoResponse), (int)AccountSystemDTO.ClientOperationCodes.UserInfo},
		{typeof(AccountSystemDTO.UserInfoEventResponse), (int)AccountSystemDTO.ClientOperationCodes.UserInfo},
		{typeof(AccountSystemDTO.UserStateEventResponse), (int)AccountSystemDTO.ClientOperationCodes.UserStateChange},
        {typeof(AccountSystemDTO.UserOnlineStatusChangeResponse), (int)AccountSystemDTO.ClientOperationCodes.UserOnlineStatusChanged},
		//Chat And Friends
		{typeof(ChatAndFriendsDTO.GetFriendsChatRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.GetChat},
		{typeof(ChatAndFriendsDTO.GetFriendsRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.GetFriends},
		{typeof(ChatAndFriendsDTO.SendFriendMessageRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.SendMessage},
		{typeof(ChatAndFriendsDTO.UserReceiveMessageEventResponse), (int)ChatAndFriendsDTO.ClientEventCodes.ReceiveMessageEvent},
		{typeof(ChatAndFriendsDTO.InviteFriendsResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.InviteFriend},
		{typeof(ChatAndFriendsDTO.InviteFriendsRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.InviteFriend},
        {typeof(ChatAndFriendsDTO.UpdateFriendMessageRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.UpdateFriendMessageSendTime},
		{typeof(ChatAndFriendsDTO.DeleteFriendMessageRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.DeleteFriendMessage},
		{typeof(ChatAndFriendsDTO.ConfirmFriendInvitationRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.ConfirmFriendInvitation},
		{typeof(ChatAndFriendsDTO.ConfirmFriendInvitationResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.ConfirmFriendInvitation},
		{typeof(ChatAndFriendsDTO.ConfirmFriendInvitationEventResponse), (int)ChatAndFriendsDTO.ClientEventCodes.ConfirmFriendInvitationEvent},
		{typeof(ChatAndFriendsDTO.IgnoreFriendInvitationRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.IgnoreFriendInvitation},
		{typeof(ChatAndFriendsDTO.IgnoreFriendInvitationResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.IgnoreFriendInvitation},
		{typeof(ChatAndFriendsDTO.PhotonIDPickEventResponse), (int)ChatAndFriendsDTO.ClientEventCodes.PhotonIDPickEvent},
		{typeof(ChatAndFriendsDTO.PhotonIDPickResponse), (int)ChatAndFriendsDTO.ClientEventCodes.PhotonIDPickEvent},
		{typeof(ChatAndFriendsDTO.RemoveFriendRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.RemoveFriend},	
		{typeof(ChatAndFriendsDTO.RemoveFriendResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.RemoveFriend},	
		{typeof(ChatAndFriendsDTO.RemoveFriendEventResponse), (int)ChatAndFriendsDTO.ClientEventCodes.RemoveFriendEvent},	
		{typeof(ChatAndFriendsDTO.ChatLogingRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.ChatLoging},	
		{typeof(ChatAndFriendsDTO.ChatLoginResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.ChatLoging},		
		{typeof(ChatAndFriendsDTO.ChatRegisterRequest), (int)ChatAndFriendsDTO.ClientOperationCodes.ChatRegistration},	
		{typeof(ChatAndFriendsDTO.ChatRegisterResponse), (int)ChatAndFriendsDTO.ClientOperationCodes.ChatRegistration},		
    };
}
