/*
 * Maps every message type of the client's protobuf-net model to an integer key and reads a message
 * back by key. Each key in Deserialize equals the position of its type in knownTypes: key 0 is the
 * first entry, ServiceError, and key 51 the last, PhotonClientMessage, so the table order and the
 * switch order line up one to one. The values stored in knownTypes are only 50 and 51. Every
 * concrete message points at 50, the key whose case reads through the ISerializableMessage
 * overload, while PhotonClientMessage alone points at 51. Adding a type means a new table entry, a
 * larger capacity and a new case at the matching position.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TeltaTro.Common;
using TeltaTro.Common.ServiceCommunication;
using TeltaTro.AccountSystem.Client.DTOs;
using TeltaTro.ChatAndFriends.Client.DTOs;
public sealed partial class ClientSerializer : TypeModel
{
    /// <summary>
    /// The capacity of 52 matches the number of entries, so the dictionary never has to grow. A
    /// type listed twice would make Add throw while the static initializer runs, and the class
    /// would then fail to load.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes = new Dictionary<Type, int>(52)
    {
        {  typeof(TeltaTro.Common.ServiceError), 50 },
        {  typeof(TeltaTro.Common.ServiceCommunication.ServiceResponse), 50 },
        {  typeof(TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest), 50 },
        {  typeof(TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.User), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.Group), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse), 50 },
        {  typeof(TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters), 50 },
        {  typeof(TeltaTro.Common.ServiceCommunication.ISerializableMessage), 50 },
        {  typeof(TeltaTro.Common.ServiceCommunication.PhotonClientMessage), 51 }
    };

    /// <summary>
    /// Reads one message whose type is picked by key. The value is an existing instance to read
    /// into, or null. The cast in each case decides at compile time which Read overload runs. A
    /// non-null value of a different type throws InvalidCastException before anything is read from
    /// the source.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // Keys run from 0 to 51 with exactly one type each. Moving a type to another case makes
        // payloads read under that key come back as the new type, so keys must stay fixed once
        // data has been written with them.
        switch (key)
        {
            // A null value passes through the cast unchanged, so a fresh message can be read
            // without a prior instance.
            case 0:
            	// Key 0 reads a ServiceError directly. Inside a key-50 payload the same type
            	// arrives wrapped in field 1, whose tag fits in one byte.
            	return Read((TeltaTro.Common.ServiceError) value, source);
            case 1:
            	// ServiceResponse at key 1 matches field 2 in the key-50 reader. These two common
            	// types own the only one-byte wrapper tags, since every other wrapper field number
            	// is 25906 or higher.
            	return Read((TeltaTro.Common.ServiceCommunication.ServiceResponse) value, source);
            case 2:
            	// LoginWithCredentials takes keys 2 and 3, request then response. In the key-50
            	// reader it sits apart from the other requests, at field 91237, with its response
            	// at 156773.
            	return Read((TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest) value, source);
            case 3:
            	return Read((TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse) value, source);
            case 4:
            	// Keys 4 to 6 are User, Group and GroupDataEntry, the three payload types whose
            	// wrapper fields in the key-50 reader are 25906 to 25908, in the same order.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.User) value, source);
            case 5:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.Group) value, source);
            case 6:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry) value, source);
            case 7:
            	// From ConnectRequest onward, requests take odd keys and each response takes the
            	// even key just above: ConnectRequest is 7 and ConnectResponse 8, up to
            	// BroadcastToGroupRequest 47 and BroadcastToGroupResponse 48.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest) value, source);
            case 8:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse) value, source);
            case 9:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest) value, source);
            case 10:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse) value, source);
            case 11:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest) value, source);
            case 12:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse) value, source);
            case 13:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest) value, source);
            case 14:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse) value, source);
            case 15:
            	// DisconnectRequest follows GetChannelParticipantsResponse at key 15 without a
            	// gap, although its field number in the key-50 reader skips from 91496 to 91498.
            	// Keys here and field numbers there are two separate numberings, and changing one
            	// does not renumber the other.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest) value, source);
            case 16:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse) value, source);
            case 17:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest) value, source);
            case 18:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse) value, source);
            case 19:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest) value, source);
            case 20:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse) value, source);
            case 21:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest) value, source);
            case 22:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse) value, source);
            case 23:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest) value, source);
            case 24:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse) value, source);
            case 25:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest) value, source);
            case 26:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse) value, source);
            case 27:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest) value, source);
            case 28:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse) value, source);
            case 29:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest) value, source);
            case 30:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse) value, source);
            case 31:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest) value, source);
            case 32:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse) value, source);
            case 33:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest) value, source);
            case 34:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse) value, source);
            case 35:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest) value, source);
            case 36:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse) value, source);
            case 37:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest) value, source);
            case 38:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse) value, source);
            case 39:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest) value, source);
            case 40:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse) value, source);
            case 41:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest) value, source);
            case 42:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse) value, source);
            case 43:
            	// SetGroupDataRequest at key 43 carries a GroupDataEntry in Data, yet
            	// GroupDataEntry keeps its own key 6. Key 43 goes to the SetGroupDataRequest
            	// overload, not to the GroupDataEntry one.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest) value, source);
            case 44:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse) value, source);
            case 45:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest) value, source);
            case 46:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse) value, source);
            case 47:
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest) value, source);
            case 48:
            	// BroadcastToGroupResponse at 48 closes the request and response pairs. Keys 49 to
            	// 51 hold single types with no partner.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse) value, source);
            case 49:
            	// MessageEventParameters is read bare under key 49. Within a key-50 payload it
            	// arrives under field 25955.
            	return Read((TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters) value, source);
            // The target here is an interface type, so the value can be any class that implements
            // it. The cast only checks that the value implements the interface.
            case 50:
            	// This calls the interface overload in ClientSerializer.ReadMessage, which picks
            	// the concrete class from the wrapper field number on the wire rather than from
            	// this key. Suppose value is a User. It is kept when a field 25906 follows, and it
            	// is replaced by a new instance through Merge when a field of a different type
            	// arrives, so the returned object may not be value. A null value with an empty
            	// payload throws there instead of returning null.
            	return Read((TeltaTro.Common.ServiceCommunication.ISerializableMessage) value, source);
            case 51:
            	// PhotonClientMessage is the only type whose knownTypes entry is 51. The key-50
            	// reader has no field number for it, so this key is the only path here that reads
            	// one.
            	return Read((TeltaTro.Common.ServiceCommunication.PhotonClientMessage) value, source);
            // Negative keys and keys above 51 return null instead of throwing. Callers must check
            // for null to tell an unknown key apart from a message that was read.
            default:
        		// A type added to knownTypes without a case at its position falls through to this
        		// branch, so reading it yields null rather than failing.
        		return null;
        }
    }
}
