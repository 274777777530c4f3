using ProtoBuf.Meta;
using TeltaTro.Common;
using TeltaTro.Common.ServiceCommunication;
using TeltaTro.ChatAndFriends.Client.DTOs;
using TeltaTro.AccountSystem.Client.DTOs;

public sealed partial class ClientSerializer : TypeModel
{
    /// <summary>
    /// Reads one ISerializableMessage whose concrete type is chosen by the field numbers on the
    /// wire. Each known field carries a length-prefixed sub-message for one concrete message type.
    /// That sub-message is read into obj, and the result becomes the new obj. When obj is null and
    /// a known field arrives, null is passed straight to the typed Read overload for that field.
    /// When obj is null and the message ends, or the first field is unknown, an exception is thrown
    /// instead of returning null.
    /// </summary>
    private static ISerializableMessage Read(ISerializableMessage obj, ProtoBuf.ProtoReader source)
    {
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Fields may arrive in any order and may repeat. Each repeat of the same field keeps
        // feeding the same obj, so its contents merge rather than being replaced.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
            case 1:
                // The type test guards the cast on the next statement. If obj already exists but
                // is a different ISerializableMessage type, a fresh ServiceError is made and Merge
                // copies the data read so far into it. The cast that follows then sees the right
                // type. If obj is null or already a ServiceError, it is used as is.
                if (obj != null && !(obj is ServiceError))
                {
                    ServiceError created = new ServiceError();
                    // NoteObject registers the new instance with the reader before its contents
                    // are read. Any reference-tracked data inside the sub-message can then resolve
                    // back to this instance. For that reason it comes before Merge and before the
                    // typed Read.
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    // Merge returns the object that received the data, and that object becomes obj
                    // from here on. Any earlier instance of another type is dropped.
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ServiceError serviceError = (ServiceError)obj;
                // StartSubItem limits reading to the length-prefixed sub-message. Every
                // StartSubItem must be matched by EndSubItem with the same token, after the nested
                // Read has consumed the whole sub-message. If the pair is broken or reordered, the
                // outer loop continues at the wrong byte offset.
                ProtoBuf.SubItemToken serrtok = ProtoBuf.ProtoReader.StartSubItem(source);
                // The typed overload fills the fields of the ServiceError sub-message. It returns
                // the instance to keep, which may differ from the one passed in, for example when
                // null was passed.
                ServiceError serrval = ClientSerializer.Read(serviceError, source);
                ProtoBuf.ProtoReader.EndSubItem(serrtok, source);
                // Taking the returned instance, and not the local cast, keeps obj correct whenever
                // the typed Read creates or swaps the instance.
                obj = serrval;
                break;
            case 2:
                // Same pattern as field 1. A previously built message of another type is merged
                // into a new ServiceResponse so the cast below holds.
                if (obj != null && !(obj is ServiceResponse))
                {
                    ServiceResponse created = new ServiceResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ServiceResponse serviceResponse = (ServiceResponse)obj;
                ProtoBuf.SubItemToken serptok = ProtoBuf.ProtoReader.StartSubItem(source);
                ServiceResponse serpval = ClientSerializer.Read(serviceResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(serptok, source);
                obj = serpval;
                break;
            // Field numbers 25906 to 25908 and 25955 select the User, Group, GroupDataEntry and
            // MessageEventParameters payloads. They go through the same create-merge-read steps as
            // the request and response cases.
            case 25906:
                // If a message carries several of these type fields, the one read last decides the
                // final type of obj. Earlier data reaches it only through Merge.
                if (obj != null && !(obj is User))
                {
                    User created = new User();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                User user = (User)obj;
                ProtoBuf.SubItemToken usertok = ProtoBuf.ProtoReader.StartSubItem(source);
                User userval = ClientSerializer.Read(user, source);
                ProtoBuf.ProtoReader.EndSubItem(usertok, source);
                obj = userval;
                break;
            // Group data uses the same steps as the other payloads. A prior obj of another type is
            // merged into a new Group before its sub-message is read.
            case 25907:
                if (obj != null && !(obj is Group))
                {
                    Group created = new Group();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                Group group = (Group)obj;
                ProtoBuf.SubItemToken grouptok = ProtoBuf.ProtoReader.StartSubItem(source);
                Group groupval = ClientSerializer.Read(group, source);
                ProtoBuf.ProtoReader.EndSubItem(grouptok, source);
                obj = groupval;
                break;
            case 25908:
                if (obj != null && !(obj is GroupDataEntry))
                {
                    GroupDataEntry created = new GroupDataEntry();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GroupDataEntry groupDataEntry = (GroupDataEntry)obj;
                ProtoBuf.SubItemToken groupdeNtok = ProtoBuf.ProtoReader.StartSubItem(source);
                GroupDataEntry groupdataeNtval = ClientSerializer.Read(groupDataEntry, source);
                ProtoBuf.ProtoReader.EndSubItem(groupdeNtok, source);
                obj = groupdataeNtval;
                break;
            case 25955:
                if (obj != null && !(obj is MessageEventParameters))
                {
                    MessageEventParameters created = new MessageEventParameters();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                MessageEventParameters messageEventParameters = (MessageEventParameters)obj;
                ProtoBuf.SubItemToken mesparamstok = ProtoBuf.ProtoReader.StartSubItem(source);
                MessageEventParameters mesparamsval = ClientSerializer.Read(messageEventParameters, source);
                ProtoBuf.ProtoReader.EndSubItem(mesparamstok, source);
                obj = mesparamsval;
                break;
            // Request field numbers and response field numbers are paired by a fixed offset of
            // 65536. For example, 91237 + 65536 = 156773 links LoginWithCredentialsRequest to
            // LoginWithCredentialsResponse, and 91493 + 65536 = 157029 links ConnectRequest to
            // ConnectResponse. Keep that offset when adding a new pair so both sides stay aligned.
            case 91237:
                if (obj != null && !(obj is LoginWithCredentialsRequest))
                {
                    LoginWithCredentialsRequest created = new LoginWithCredentialsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LoginWithCredentialsRequest loginWithCredentialsRequest = (LoginWithCredentialsRequest)obj;
                ProtoBuf.SubItemToken lwcrtok = ProtoBuf.ProtoReader.StartSubItem(source);
                LoginWithCredentialsRequest lwcrval = ClientSerializer.Read(loginWithCredentialsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(lwcrtok, source);
                obj = lwcrval;
                break;
            // From 91493 onward the requests are numbered consecutively with one gap. Keep each
            // number matched to its type, because the number on the wire is the only thing that
            // picks the class.
            case 91493:
                if (obj != null && !(obj is ConnectRequest))
                {
                    ConnectRequest created = new ConnectRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ConnectRequest connectRequest = (ConnectRequest)obj;
                ProtoBuf.SubItemToken conrtok = ProtoBuf.ProtoReader.StartSubItem(source);
                ConnectRequest conrval = ClientSerializer.Read(connectRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(conrtok, source);
                obj = conrval;
                break;
            case 91494:
                if (obj != null && !(obj is JoinChannelRequest))
                {
                    JoinChannelRequest created = new JoinChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                JoinChannelRequest joinChannelRequest = (JoinChannelRequest)obj;
                ProtoBuf.SubItemToken jcRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                JoinChannelRequest jcRval = ClientSerializer.Read(joinChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(jcRtok, source);
                obj = jcRval;
                break;
            case 91495:
                if (obj != null && !(obj is SendMessageToChannelRequest))
                {
                    SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SendMessageToChannelRequest sendMessageToChannelRequest = (SendMessageToChannelRequest)obj;
                ProtoBuf.SubItemToken smtcRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                SendMessageToChannelRequest smtcRval = ClientSerializer.Read(sendMessageToChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(smtcRtok, source);
                obj = smtcRval;
                break;
            case 91496:
                if (obj != null && !(obj is GetChannelParticipantsRequest))
                {
                    GetChannelParticipantsRequest created = new GetChannelParticipantsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetChannelParticipantsRequest getChannelParticipantsRequest = (GetChannelParticipantsRequest)obj;
                ProtoBuf.SubItemToken gcRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                GetChannelParticipantsRequest gcRval = ClientSerializer.Read(getChannelParticipantsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(gcRtok, source);
                obj = gcRval;
                break;
            // The number 91496 is followed by 91498, so 91497 has no case here. A field 91497 goes
            // to the default branch and is skipped like any unknown field. The same holds for
            // 157033 among the responses.
            case 91498:
                if (obj != null && !(obj is DisconnectRequest))
                {
                    DisconnectRequest created = new DisconnectRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DisconnectRequest disconnectRequest = (DisconnectRequest)obj;
                ProtoBuf.SubItemToken dRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                DisconnectRequest dRval = ClientSerializer.Read(disconnectRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(dRtok, source);
                obj = dRval;
                break;
            case 91499:
                if (obj != null && !(obj is LeaveChannelRequest))
                {
                    LeaveChannelRequest created = new LeaveChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LeaveChannelRequest leaveChannelRequest = (LeaveChannelRequest)obj;
                ProtoBuf.SubItemToken lvcRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                LeaveChannelRequest lvcRval = ClientSerializer.Read(leaveChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(lvcRtok, source);
                obj = lvcRval;
                break;
            case 91500:
                if (obj != null && !(obj is ListFriendsRequest))
                {
                    ListFriendsRequest created = new ListFriendsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListFriendsRequest listFriendsRequest = (ListFriendsRequest)obj;
                ProtoBuf.SubItemToken lflrtok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListFriendsRequest lflrval = ClientSerializer.Read(listFriendsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(lflrtok, source);
                obj = lflrval;
                break;
            case 91501:
                if (obj != null && !(obj is AddFriendRequest))
                {
                    AddFriendRequest created = new AddFriendRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AddFriendRequest addFriendRequest = (AddFriendRequest)obj;
                ProtoBuf.SubItemToken afrtok = ProtoBuf.ProtoReader.StartSubItem(source);
                AddFriendRequest afrval = ClientSerializer.Read(addFriendRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(afrtok, source);
                obj = afrval;
                break;
            case 91502:
                if (obj != null && !(obj is RemoveFriendRequest))
                {
                    RemoveFriendRequest created = new RemoveFriendRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveFriendRequest removeFriendRequest = (RemoveFriendRequest)obj;
                ProtoBuf.SubItemToken rftok = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveFriendRequest rfval = ClientSerializer.Read(removeFriendRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(rftok, source);
                obj = rfval;
                break;
            case 91503:
                if (obj != null && !(obj is CreateGroupRequest))
                {
                    CreateGroupRequest created = new CreateGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                CreateGroupRequest createGroupRequest = (CreateGroupRequest)obj;
                ProtoBuf.SubItemToken cgRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                CreateGroupRequest cgRval = ClientSerializer.Read(createGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(cgRtok, source);
                obj = cgRval;
                break;
            case 91504:
                if (obj != null && !(obj is RemoveGroupMemberRequest))
                {
                    RemoveGroupMemberRequest created = new RemoveGroupMemberRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveGroupMemberRequest removeGroupMemberRequest = (RemoveGroupMemberRequest)obj;
                ProtoBuf.SubItemToken rgmRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveGroupMemberRequest rgmRval = ClientSerializer.Read(removeGroupMemberRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(rgmRtok, source);
                obj = rgmRval;
                break;
            case 91505:
                if (obj != null && !(obj is ListGroupMembersRequest))
                {
                    ListGroupMembersRequest created = new ListGroupMembersRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupMembersRequest listGroupMembersRequest = (ListGroupMembersRequest)obj;
                ProtoBuf.SubItemToken lgmRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupMembersRequest lgmRval = ClientSerializer.Read(listGroupMembersRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(lgmRtok, source);
                obj = lgmRval;
                break;
            case 91506:
                if (obj != null && !(obj is InviteToGroupRequest))
                {
                    InviteToGroupRequest created = new InviteToGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                InviteToGroupRequest inviteToGroupRequest = (InviteToGroupRequest)obj;
                ProtoBuf.SubItemToken iTGRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                InviteToGroupRequest iTGRval = ClientSerializer.Read(inviteToGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(iTGRtok, source);
                obj = iTGRval;
                break;
            case 91507:
                if (obj != null && !(obj is AcceptInvitationRequest))
                {
                    AcceptInvitationRequest created = new AcceptInvitationRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AcceptInvitationRequest acceptInvitationRequest = (AcceptInvitationRequest)obj;
                ProtoBuf.SubItemToken aTRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                AcceptInvitationRequest aTRval = ClientSerializer.Read(acceptInvitationRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(aTRtok, source);
                obj = aTRval;
                break;
            case 91508:
                if (obj != null && !(obj is DeclineInvitationRequest))
                {
                    DeclineInvitationRequest created = new DeclineInvitationRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeclineInvitationRequest declineInvitationRequest = (DeclineInvitationRequest)obj;
                ProtoBuf.SubItemToken dTRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                DeclineInvitationRequest dTRval = ClientSerializer.Read(declineInvitationRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(dTRtok, source);
                obj = dTRval;
                break;
            case 91509:
                if (obj != null && !(obj is ListGroupsRequest))
                {
                    ListGroupsRequest created = new ListGroupsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupsRequest listGroupsRequest = (ListGroupsRequest)obj;
                ProtoBuf.SubItemToken lgRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupsRequest lgRval = ClientSerializer.Read(listGroupsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(lgRtok, source);
                obj = lgRval;
                break;
            case 91510:
                if (obj != null && !(obj is PushInvitationsRequest))
                {
                    PushInvitationsRequest created = new PushInvitationsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                PushInvitationsRequest pushInvitationsRequest = (PushInvitationsRequest)obj;
                ProtoBuf.SubItemToken pirtok = ProtoBuf.ProtoReader.StartSubItem(source);
                PushInvitationsRequest pirval = ClientSerializer.Read(pushInvitationsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(pirtok, source);
                obj = pirval;
                break;
            case 91511:
                if (obj != null && !(obj is GetGroupDataRequest))
                {
                    GetGroupDataRequest created = new GetGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetGroupDataRequest getGroupDataRequest = (GetGroupDataRequest)obj;
                ProtoBuf.SubItemToken ggDRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                GetGroupDataRequest ggDRval = ClientSerializer.Read(getGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(ggDRtok, source);
                obj = ggDRval;
                break;
            case 91512:
                if (obj != null && !(obj is SetGroupDataRequest))
                {
                    SetGroupDataRequest created = new SetGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SetGroupDataRequest setGroupDataRequest = (SetGroupDataRequest)obj;
                ProtoBuf.SubItemToken sgdRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                SetGroupDataRequest sgdRval = ClientSerializer.Read(setGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(sgdRtok, source);
                obj = sgdRval;
                break;
            case 91513:
                if (obj != null && !(obj is DeleteGroupDataRequest))
                {
                    DeleteGroupDataRequest created = new DeleteGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeleteGroupDataRequest deleteGroupDataRequest = (DeleteGroupDataRequest)obj;
                ProtoBuf.SubItemToken dgdRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                DeleteGroupDataRequest dgdRval = ClientSerializer.Read(deleteGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(dgdRtok, source);
                obj = dgdRval;
                break;
            case 91514:
                if (obj != null && !(obj is BroadcastToGroupRequest))
                {
                    BroadcastToGroupRequest created = new BroadcastToGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                BroadcastToGroupRequest broadcastToGroupRequest = (BroadcastToGroupRequest)obj;
                ProtoBuf.SubItemToken btgRtok = ProtoBuf.ProtoReader.StartSubItem(source);
                BroadcastToGroupRequest btgRval = ClientSerializer.Read(broadcastToGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(btgRtok, source);
                obj = btgRval;
                break;
            // This is the first response number, 156773 = 91237 + 65536. The responses from 157029
            // upward mirror the requests from 91493 upward, one to one, with the same gaps.
            case 156773:
                if (obj != null && !(obj is LoginWithCredentialsResponse))
                {
                    LoginWithCredentialsResponse created = new LoginWithCredentialsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LoginWithCredentialsResponse loginWithCredentialsResponse = (LoginWithCredentialsResponse)obj;
                ProtoBuf.SubItemToken lwcrstok = ProtoBuf.ProtoReader.StartSubItem(source);
                LoginWithCredentialsResponse lwcrsval = ClientSerializer.Read(loginWithCredentialsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(lwcrstok, source);
                obj = lwcrsval;
                break;
            // ConnectResponse is 157029, the partner of ConnectRequest at 91493. The response
            // block continues from here in the same order as the requests.
            case 157029:
                if (obj != null && !(obj is ConnectResponse))
                {
                    ConnectResponse created = new ConnectResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ConnectResponse connectResponse = (ConnectResponse)obj;
                ProtoBuf.SubItemToken consptok = ProtoBuf.ProtoReader.StartSubItem(source);
                ConnectResponse consptval = ClientSerializer.Read(connectResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(consptok, source);
                obj = consptval;
                break;
            case 157030:
                if (obj != null && !(obj is JoinChannelResponse))
                {
                    JoinChannelResponse created = new JoinChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                JoinChannelResponse joinChannelResponse = (JoinChannelResponse)obj;
                ProtoBuf.SubItemToken jcRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                JoinChannelResponse jcRsval = ClientSerializer.Read(joinChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(jcRstok, source);
                obj = jcRsval;
                break;
            case 157031:
                if (obj != null && !(obj is SendMessageToChannelResponse))
                {
                    SendMessageToChannelResponse created = new SendMessageToChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SendMessageToChannelResponse sendMessageToChannelResponse = (SendMessageToChannelResponse)obj;
                ProtoBuf.SubItemToken smtcRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                SendMessageToChannelResponse smtcRsval = ClientSerializer.Read(sendMessageToChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(smtcRstok, source);
                obj = smtcRsval;
                break;
            case 157032:
                if (obj != null && !(obj is GetChannelParticipantsResponse))
                {
                    GetChannelParticipantsResponse created = new GetChannelParticipantsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetChannelParticipantsResponse getChannelParticipantsResponse = (GetChannelParticipantsResponse)obj;
                ProtoBuf.SubItemToken gcRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                GetChannelParticipantsResponse gcRsval = ClientSerializer.Read(getChannelParticipantsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(gcRstok, source);
                obj = gcRsval;
                break;
            // The number 157032 is followed by 157034, matching the 91496 to 91498 jump among the
            // requests. A field 157033 is skipped by the default branch.
            case 157034:
                if (obj != null && !(obj is DisconnectResponse))
                {
                    DisconnectResponse created = new DisconnectResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DisconnectResponse disconnectResponse = (DisconnectResponse)obj;
                ProtoBuf.SubItemToken dRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                DisconnectResponse dRsval = ClientSerializer.Read(disconnectResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(dRstok, source);
                obj = dRsval;
                break;
            case 157035:
                if (obj != null && !(obj is LeaveChannelResponse))
                {
                    LeaveChannelResponse created = new LeaveChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LeaveChannelResponse leaveChannelResponse = (LeaveChannelResponse)obj;
                ProtoBuf.SubItemToken lvcRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                LeaveChannelResponse lvcRsval = ClientSerializer.Read(leaveChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(lvcRstok, source);
                obj = lvcRsval;
                break;
            case 157036:
                if (obj != null && !(obj is ListFriendsResponse))
                {
                    ListFriendsResponse created = new ListFriendsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListFriendsResponse listFriendsResponse = (ListFriendsResponse)obj;
                ProtoBuf.SubItemToken lflrstok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListFriendsResponse lflrsval = ClientSerializer.Read(listFriendsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(lflrstok, source);
                obj = lflrsval;
                break;
            case 157037:
                if (obj != null && !(obj is AddFriendResponse))
                {
                    AddFriendResponse created = new AddFriendResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AddFriendResponse addFriendResponse = (AddFriendResponse)obj;
                ProtoBuf.SubItemToken afrstok = ProtoBuf.ProtoReader.StartSubItem(source);
                AddFriendResponse afrsval = ClientSerializer.Read(addFriendResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(afrstok, source);
                obj = afrsval;
                break;
            case 157038:
                if (obj != null && !(obj is RemoveFriendResponse))
                {
                    RemoveFriendResponse created = new RemoveFriendResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveFriendResponse removeFriendResponse = (RemoveFriendResponse)obj;
                ProtoBuf.SubItemToken rfstok = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveFriendResponse rfsval = ClientSerializer.Read(removeFriendResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(rfstok, source);
                obj = rfsval;
                break;
            case 157039:
                if (obj != null && !(obj is CreateGroupResponse))
                {
                    CreateGroupResponse created = new CreateGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                CreateGroupResponse createGroupResponse = (CreateGroupResponse)obj;
                ProtoBuf.SubItemToken cgRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                CreateGroupResponse cgRsval = ClientSerializer.Read(createGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(cgRstok, source);
                obj = cgRsval;
                break;
            case 157040:
                if (obj != null && !(obj is RemoveGroupMemberResponse))
                {
                    RemoveGroupMemberResponse created = new RemoveGroupMemberResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveGroupMemberResponse removeGroupMemberResponse = (RemoveGroupMemberResponse)obj;
                ProtoBuf.SubItemToken rgmRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveGroupMemberResponse rgmRsval = ClientSerializer.Read(removeGroupMemberResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(rgmRstok, source);
                obj = rgmRsval;
                break;
            case 157041:
                if (obj != null && !(obj is ListGroupMembersResponse))
                {
                    ListGroupMembersResponse created = new ListGroupMembersResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupMembersResponse listGroupMembersResponse = (ListGroupMembersResponse)obj;
                ProtoBuf.SubItemToken lgMRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupMembersResponse lgMRsval = ClientSerializer.Read(listGroupMembersResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(lgMRstok, source);
                obj = lgMRsval;
                break;
            case 157042:
                if (obj != null && !(obj is InviteToGroupResponse))
                {
                    InviteToGroupResponse created = new InviteToGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                InviteToGroupResponse inviteToGroupResponse = (InviteToGroupResponse)obj;
                ProtoBuf.SubItemToken iTGRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                InviteToGroupResponse iTGRsval = ClientSerializer.Read(inviteToGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(iTGRstok, source);
                obj = iTGRsval;
                break;
            case 157043:
                if (obj != null && !(obj is AcceptInvitationResponse))
                {
                    AcceptInvitationResponse created = new AcceptInvitationResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AcceptInvitationResponse acceptInvitationResponse = (AcceptInvitationResponse)obj;
                ProtoBuf.SubItemToken aTRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                AcceptInvitationResponse aTRsval = ClientSerializer.Read(acceptInvitationResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(aTRstok, source);
                obj = aTRsval;
                break;
            case 157044:
                if (obj != null && !(obj is DeclineInvitationResponse))
                {
                    DeclineInvitationResponse created = new DeclineInvitationResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeclineInvitationResponse declineInvitationResponse = (DeclineInvitationResponse)obj;
                ProtoBuf.SubItemToken dTRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                DeclineInvitationResponse dTRsval = ClientSerializer.Read(declineInvitationResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(dTRstok, source);
                obj = dTRsval;
                break;
            case 157045:
                if (obj != null && !(obj is ListGroupsResponse))
                {
                    ListGroupsResponse created = new ListGroupsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupsResponse listGroupsResponse = (ListGroupsResponse)obj;
                ProtoBuf.SubItemToken lgRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupsResponse lgRsval = ClientSerializer.Read(listGroupsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(lgRstok, source);
                obj = lgRsval;
                break;
            case 157046:
                if (obj != null && !(obj is PushInvitationsResponse))
                {
                    PushInvitationsResponse created = new PushInvitationsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                PushInvitationsResponse pushInvitationsResponse = (PushInvitationsResponse)obj;
                ProtoBuf.SubItemToken pirstok = ProtoBuf.ProtoReader.StartSubItem(source);
                PushInvitationsResponse pirsval = ClientSerializer.Read(pushInvitationsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(pirstok, source);
                obj = pirsval;
                break;
            case 157047:
                if (obj != null && !(obj is GetGroupDataResponse))
                {
                    GetGroupDataResponse created = new GetGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetGroupDataResponse getGroupDataResponse = (GetGroupDataResponse)obj;
                ProtoBuf.SubItemToken ggDRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                GetGroupDataResponse ggDRsval = ClientSerializer.Read(getGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(ggDRstok, source);
                obj = ggDRsval;
                break;
            case 157048:
                if (obj != null && !(obj is SetGroupDataResponse))
                {
                    SetGroupDataResponse created = new SetGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SetGroupDataResponse setGroupDataResponse = (SetGroupDataResponse)obj;
                ProtoBuf.SubItemToken sgdRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                SetGroupDataResponse sgdRsval = ClientSerializer.Read(setGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(sgdRstok, source);
                obj = sgdRsval;
                break;
            case 157049:
                if (obj != null && !(obj is DeleteGroupDataResponse))
                {
                    DeleteGroupDataResponse created = new DeleteGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeleteGroupDataResponse deleteGroupDataResponse = (DeleteGroupDataResponse)obj;
                ProtoBuf.SubItemToken dgdRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                DeleteGroupDataResponse dgdRsval = ClientSerializer.Read(deleteGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(dgdRstok, source);
                obj = dgdRsval;
                break;
            // 157050 is the last known number, paired with 91514 for BroadcastToGroupRequest. Any
            // higher number is skipped as unknown.
            case 157050:
                if (obj != null && !(obj is BroadcastToGroupResponse))
                {
                    BroadcastToGroupResponse created = new BroadcastToGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                BroadcastToGroupResponse broadcastToGroupResponse = (BroadcastToGroupResponse)obj;
                ProtoBuf.SubItemToken btgRstok = ProtoBuf.ProtoReader.StartSubItem(source);
                BroadcastToGroupResponse btgRsval = ClientSerializer.Read(broadcastToGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(btgRstok, source);
                obj = btgRsval;
                break;
            // Any field number not listed above lands here, including numbers added by a newer
            // peer. Its payload is skipped and reading goes on with the next field.
            default:
                // An unknown field cannot be skipped while there is no instance to return. With
                // obj still null, the reader stops with an exception, so a message whose first
                // field is unknown fails even if a known field follows.
                if (obj == null)
                {
                    TypeModel.ThrowCannotCreateInstance(typeof(ISerializableMessage));
                    obj = null;
                }
                // SkipField uses the wire type from the header just read to pass over the payload.
                // It must run once per unknown header, or the next ReadFieldHeader would start
                // inside this field's data.
                source.SkipField();
                // continue goes straight back to the loop condition. It behaves the same as break
                // here, since nothing follows the switch inside the loop.
                continue;
            }
        // This is reached at the end of the message. If no known field was seen and the caller
        // passed null, for example with an empty message, there is nothing to return, so an
        // exception is thrown instead.
        if (obj == null)
        {
            TypeModel.ThrowCannotCreateInstance(typeof(ISerializableMessage));
            obj = null;
        }
        // The returned object may be a different instance, and a different concrete type, from the
        // one the caller passed. Callers must use this return value.
        return obj;
    }
}
