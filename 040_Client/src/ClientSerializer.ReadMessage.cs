/*
 * Decodes one polymorphic ISerializableMessage for the ClientSerializer protobuf-net model, where
 * each concrete class travels as a nested sub-message under a field number of its own. The loop
 * reads headers until the enclosing message ends. For each known field it converts the current
 * instance to the matching class if needed, passes the nested bytes to that class's typed Read
 * overload, and keeps the instance that overload returns. Unknown fields are skipped once an
 * instance exists. Deserialize reaches this method through key 50, and the 50 cases here cover
 * exactly the knownTypes entries valued 50, other than ISerializableMessage itself.
 */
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
        // Holds only the field number of the latest header. The wire type from the same tag stays
        // in the reader, where StartSubItem and SkipField look for it. For example, a tag varint
        // of 207250 splits into field 25906 (207250 >> 3) and wire type 2 (207250 & 7), the
        // length-prefixed kind.
        int fieldNumber;
        // ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
        // loop. Fields may arrive in any order and may repeat. Each repeat of the same field keeps
        // feeding the same obj, so its contents merge rather than being replaced.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
            // Field 1 carries a ServiceError, the type Deserialize reads bare under key 0. Its
            // tag, 1 << 3 | 2 = 10, fits in one byte, while every wrapper field from 25906 upward
            // needs three bytes.
            case 1:
                // The type test guards the cast on the next statement. If obj already exists but
                // is a different ISerializableMessage type, a fresh ServiceError is made and Merge
                // copies the data read so far into it. The cast that follows then sees the right
                // type. If obj is null or already a ServiceError, it is used as is.
                if (obj != null && !(obj is ServiceError))
                {
                    // created lives inside the if block, so the name can repeat in every case.
                    // Names declared directly in a case section, like serviceError below, share
                    // one scope across the whole switch. That is why each case gives its other
                    // locals distinct names, and a new case must do the same.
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
                // A null obj casts to null without throwing, and a non-null obj of another class
                // was replaced just above, so this cast cannot fail. Without that block, a message
                // with field 2 followed by field 1 would hit an InvalidCastException here.
                ServiceError serviceError = (ServiceError)obj;
                // StartSubItem limits reading to the length-prefixed sub-message. Every
                // StartSubItem must be matched by EndSubItem with the same token, after the nested
                // Read has consumed the whole sub-message. If the pair is broken or reordered, the
                // outer loop continues at the wrong byte offset.
                ProtoBuf.SubItemToken serviceErrorToken = ProtoBuf.ProtoReader.StartSubItem(source);
                // The typed overload fills the fields of the ServiceError sub-message. It returns
                // the instance to keep, which may differ from the one passed in, for example when
                // null was passed.
                ServiceError serviceErrorResult = ClientSerializer.Read(serviceError, source);
                ProtoBuf.ProtoReader.EndSubItem(serviceErrorToken, source);
                // Taking the returned instance, and not the local cast, keeps obj correct whenever
                // the typed Read creates or swaps the instance.
                obj = serviceErrorResult;
                // break leaves only the switch, not the while loop, so reading goes on with the
                // next header. Code that must stop reading early cannot use break for it.
                break;
            // Field 2 carries a ServiceResponse, which Deserialize reads bare under key 1. Its tag
            // is 2 << 3 | 2 = 18, again a single byte.
            case 2:
                // Same pattern as field 1. A previously built message of another type is merged
                // into a new ServiceResponse so the cast below holds.
                if (obj != null && !(obj is ServiceResponse))
                {
                    // Trace for field 1 then field 2: after field 1, obj is a ServiceError, so the
                    // guard holds here. This ServiceResponse is registered and filled by Merge
                    // from that ServiceError, the field 2 sub-message is then read into it, and
                    // the method returns a ServiceResponse.
                    ServiceResponse created = new ServiceResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ServiceResponse serviceResponse = (ServiceResponse)obj;
                // StartSubItem reads the length prefix first. For a 5-byte ServiceResponse
                // payload, the nested Read sees exactly those 5 bytes, and its own ReadFieldHeader
                // then returns 0, which ends its loop.
                ProtoBuf.SubItemToken serviceResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ServiceResponse serviceResponseResult = ClientSerializer.Read(serviceResponse, source);
                // After EndSubItem, the reader's limit is back to the enclosing message. That is
                // what lets the next ReadFieldHeader in this loop see the following field instead
                // of 0.
                ProtoBuf.ProtoReader.EndSubItem(serviceResponseToken, source);
                obj = serviceResponseResult;
                break;
            // Field numbers 25906 to 25908 and 25955 select the User, Group, GroupDataEntry and
            // MessageEventParameters payloads. They go through the same create-merge-read steps as
            // the request and response cases.
            case 25906:
                // If a message carries several of these type fields, the one read last decides the
                // final type of obj. Earlier data reaches it only through Merge.
                if (obj != null && !(obj is User))
                {
                    // User is sealed, so the is test above matches exactly that class. A User made
                    // here starts with IsOnline false and FriendshipOrigin null, and keeps those
                    // values unless Merge or the sub-message supplies others.
                    User created = new User();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                User user = (User)obj;
                ProtoBuf.SubItemToken userToken = ProtoBuf.ProtoReader.StartSubItem(source);
                User userResult = ClientSerializer.Read(user, source);
                ProtoBuf.ProtoReader.EndSubItem(userToken, source);
                obj = userResult;
                break;
            // Group data uses the same steps as the other payloads. A prior obj of another type is
            // merged into a new Group before its sub-message is read.
            case 25907:
                // A null is never of any type, so !(obj is Group) alone would be true for null.
                // The obj != null part is what keeps a null obj out of this block and sends it
                // straight to the typed Read, with no created instance and no Merge call.
                if (obj != null && !(obj is Group))
                {
                    // A Group built here already holds an empty Members list from its field
                    // initializer, so Members is not null when the sub-message is read into this
                    // instance. Group is read bare under key 5 in Deserialize.
                    Group created = new Group();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                Group group = (Group)obj;
                ProtoBuf.SubItemToken groupToken = ProtoBuf.ProtoReader.StartSubItem(source);
                Group groupResult = ClientSerializer.Read(group, source);
                ProtoBuf.ProtoReader.EndSubItem(groupToken, source);
                obj = groupResult;
                break;
            // Field 25908 follows 25907 directly, so User, Group and GroupDataEntry hold three
            // consecutive numbers, matching keys 4, 5 and 6 in Deserialize.
            case 25908:
                if (obj != null && !(obj is GroupDataEntry))
                {
                    // A new GroupDataEntry starts with both Key and Value null until the
                    // sub-message fills them.
                    GroupDataEntry created = new GroupDataEntry();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GroupDataEntry groupDataEntry = (GroupDataEntry)obj;
                ProtoBuf.SubItemToken groupDataEntryToken = ProtoBuf.ProtoReader.StartSubItem(source);
                GroupDataEntry groupDataEntryResult = ClientSerializer.Read(groupDataEntry, source);
                ProtoBuf.ProtoReader.EndSubItem(groupDataEntryToken, source);
                obj = groupDataEntryResult;
                break;
            // MessageEventParameters is the only type field outside the 25906 to 25908 run, 47
            // numbers above 25908. Deserialize reads it bare under key 49.
            case 25955:
                if (obj != null && !(obj is MessageEventParameters))
                {
                    MessageEventParameters created = new MessageEventParameters();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                MessageEventParameters messageEventParameters = (MessageEventParameters)obj;
                ProtoBuf.SubItemToken messageEventParametersToken = ProtoBuf.ProtoReader.StartSubItem(source);
                MessageEventParameters messageEventParametersResult = ClientSerializer.Read(messageEventParameters, source);
                ProtoBuf.ProtoReader.EndSubItem(messageEventParametersToken, source);
                obj = messageEventParametersResult;
                break;
            // Request field numbers and response field numbers are paired by a fixed offset of
            // 65536. For example, 91237 + 65536 = 156773 links LoginWithCredentialsRequest to
            // LoginWithCredentialsResponse, and 91493 + 65536 = 157029 links ConnectRequest to
            // ConnectResponse. Keep that offset when adding a new pair so both sides stay aligned.
            case 91237:
                // LoginWithCredentialsRequest is key 2 in Deserialize. It is the only request
                // below 91493, lying 256 numbers under ConnectRequest.
                if (obj != null && !(obj is LoginWithCredentialsRequest))
                {
                    // Its tag is 91237 << 3 | 2 = 729898, still under 2^21 = 2097152, so it takes
                    // three varint bytes like the payload type fields.
                    LoginWithCredentialsRequest created = new LoginWithCredentialsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LoginWithCredentialsRequest loginWithCredentialsRequest = (LoginWithCredentialsRequest)obj;
                ProtoBuf.SubItemToken loginWithCredentialsRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                LoginWithCredentialsRequest loginWithCredentialsRequestResult = ClientSerializer.Read(loginWithCredentialsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(loginWithCredentialsRequestToken, source);
                obj = loginWithCredentialsRequestResult;
                break;
            // From 91493 onward the requests are numbered consecutively with one gap. Keep each
            // number matched to its type, because the number on the wire is the only thing that
            // picks the class.
            case 91493:
                // ConnectRequest is key 7 in Deserialize, and ConnectResponse, at 157029, is key
                // 8. From here on, each request has an odd key and its response takes the even key
                // just above.
                if (obj != null && !(obj is ConnectRequest))
                {
                    ConnectRequest created = new ConnectRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ConnectRequest connectRequest = (ConnectRequest)obj;
                ProtoBuf.SubItemToken connectRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ConnectRequest connectRequestResult = ClientSerializer.Read(connectRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(connectRequestToken, source);
                obj = connectRequestResult;
                break;
            case 91494:
                // 91494 + 65536 = 157030 gives JoinChannelResponse, and the pair sits at keys 9
                // and 10 in Deserialize. The tag here is 91494 << 3 | 2 = 731954.
                if (obj != null && !(obj is JoinChannelRequest))
                {
                    JoinChannelRequest created = new JoinChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                JoinChannelRequest joinChannelRequest = (JoinChannelRequest)obj;
                ProtoBuf.SubItemToken joinChannelRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                JoinChannelRequest joinChannelRequestResult = ClientSerializer.Read(joinChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(joinChannelRequestToken, source);
                obj = joinChannelRequestResult;
                break;
            case 91495:
                // SendMessageToChannelRequest at 91495 pairs with 157031. It takes key 11, and its
                // response takes key 12.
                if (obj != null && !(obj is SendMessageToChannelRequest))
                {
                    SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SendMessageToChannelRequest sendMessageToChannelRequest = (SendMessageToChannelRequest)obj;
                ProtoBuf.SubItemToken sendMessageToChannelRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                SendMessageToChannelRequest sendMessageToChannelRequestResult = ClientSerializer.Read(sendMessageToChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(sendMessageToChannelRequestToken, source);
                obj = sendMessageToChannelRequestResult;
                break;
            case 91496:
                // 91496 pairs with 157032, at keys 13 and 14. The next request number is two
                // higher, while the Deserialize keys go on without a gap.
                if (obj != null && !(obj is GetChannelParticipantsRequest))
                {
                    GetChannelParticipantsRequest created = new GetChannelParticipantsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetChannelParticipantsRequest getChannelParticipantsRequest = (GetChannelParticipantsRequest)obj;
                ProtoBuf.SubItemToken getChannelParticipantsRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                GetChannelParticipantsRequest getChannelParticipantsRequestResult = ClientSerializer.Read(getChannelParticipantsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(getChannelParticipantsRequestToken, source);
                obj = getChannelParticipantsRequestResult;
                break;
            // The number 91496 is followed by 91498, so 91497 has no case here. A field 91497 goes
            // to the default branch and is skipped like any unknown field. The same holds for
            // 157033 among the responses.
            case 91498:
                // DisconnectRequest is key 15 even though 91497 is skipped before it, so the rule
                // for request keys changes at the gap. Up to 91496 it is key = 2 × (field − 91493)
                // + 7, and from 91498 it is key = 2 × (field − 91494) + 7, which gives 2 × 4 + 7 =
                // 15 here.
                if (obj != null && !(obj is DisconnectRequest))
                {
                    DisconnectRequest created = new DisconnectRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DisconnectRequest disconnectRequest = (DisconnectRequest)obj;
                ProtoBuf.SubItemToken disconnectRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DisconnectRequest disconnectRequestResult = ClientSerializer.Read(disconnectRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(disconnectRequestToken, source);
                obj = disconnectRequestResult;
                break;
            case 91499:
                // LeaveChannelRequest at 91499 gives 2 × (91499 − 91494) + 7 = 17 in Deserialize,
                // and its response 157035 is key 18.
                if (obj != null && !(obj is LeaveChannelRequest))
                {
                    LeaveChannelRequest created = new LeaveChannelRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LeaveChannelRequest leaveChannelRequest = (LeaveChannelRequest)obj;
                ProtoBuf.SubItemToken leaveChannelRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                LeaveChannelRequest leaveChannelRequestResult = ClientSerializer.Read(leaveChannelRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(leaveChannelRequestToken, source);
                obj = leaveChannelRequestResult;
                break;
            case 91500:
                // ListFriendsRequest pairs with ListFriendsResponse at 91500 + 65536 = 157036. The
                // field read last decides the result: with 91500 then 157036 the method returns a
                // ListFriendsResponse, and with 157036 then 91500 it returns a ListFriendsRequest.
                if (obj != null && !(obj is ListFriendsRequest))
                {
                    ListFriendsRequest created = new ListFriendsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListFriendsRequest listFriendsRequest = (ListFriendsRequest)obj;
                ProtoBuf.SubItemToken listFriendsRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListFriendsRequest listFriendsRequestResult = ClientSerializer.Read(listFriendsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(listFriendsRequestToken, source);
                obj = listFriendsRequestResult;
                break;
            case 91501:
                // When obj already is an AddFriendRequest, for instance because field 91501
                // appears twice, this block is skipped. No new instance is registered with the
                // reader and no Merge runs, so the second sub-message lands in the same object.
                if (obj != null && !(obj is AddFriendRequest))
                {
                    AddFriendRequest created = new AddFriendRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AddFriendRequest addFriendRequest = (AddFriendRequest)obj;
                ProtoBuf.SubItemToken addFriendRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                AddFriendRequest addFriendRequestResult = ClientSerializer.Read(addFriendRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(addFriendRequestToken, source);
                obj = addFriendRequestResult;
                break;
            case 91502:
                // RemoveFriendRequest at 91502 and RemoveFriendResponse at 157038 sit at keys 23
                // and 24 in Deserialize.
                if (obj != null && !(obj is RemoveFriendRequest))
                {
                    RemoveFriendRequest created = new RemoveFriendRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveFriendRequest removeFriendRequest = (RemoveFriendRequest)obj;
                ProtoBuf.SubItemToken removeFriendRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveFriendRequest removeFriendRequestResult = ClientSerializer.Read(removeFriendRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(removeFriendRequestToken, source);
                obj = removeFriendRequestResult;
                break;
            case 91503:
                // CreateGroupRequest opens the group requests at 91503. Group itself, key 5, keeps
                // its own field 25907 far below this block, so a group-creation request and a bare
                // Group never share a field number.
                if (obj != null && !(obj is CreateGroupRequest))
                {
                    CreateGroupRequest created = new CreateGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                CreateGroupRequest createGroupRequest = (CreateGroupRequest)obj;
                ProtoBuf.SubItemToken createGroupRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                CreateGroupRequest createGroupRequestResult = ClientSerializer.Read(createGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(createGroupRequestToken, source);
                obj = createGroupRequestResult;
                break;
            case 91504:
                // 91504 + 65536 = 157040 gives RemoveGroupMemberResponse, and the pair sits at
                // keys 27 and 28 in Deserialize.
                if (obj != null && !(obj is RemoveGroupMemberRequest))
                {
                    RemoveGroupMemberRequest created = new RemoveGroupMemberRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveGroupMemberRequest removeGroupMemberRequest = (RemoveGroupMemberRequest)obj;
                ProtoBuf.SubItemToken removeGroupMemberRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveGroupMemberRequest removeGroupMemberRequestResult = ClientSerializer.Read(removeGroupMemberRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(removeGroupMemberRequestToken, source);
                obj = removeGroupMemberRequestResult;
                break;
            case 91505:
                // ListGroupMembersRequest at 91505 gives 2 × (91505 − 91494) + 7 = 29, with its
                // response 157041 at key 30.
                if (obj != null && !(obj is ListGroupMembersRequest))
                {
                    ListGroupMembersRequest created = new ListGroupMembersRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupMembersRequest listGroupMembersRequest = (ListGroupMembersRequest)obj;
                ProtoBuf.SubItemToken listGroupMembersRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupMembersRequest listGroupMembersRequestResult = ClientSerializer.Read(listGroupMembersRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(listGroupMembersRequestToken, source);
                obj = listGroupMembersRequestResult;
                break;
            case 91506:
                // InviteToGroupRequest starts the three invitation requests at 91506 to 91508.
                // They are matched by responses 157042 to 157044 and keys 31 to 36.
                if (obj != null && !(obj is InviteToGroupRequest))
                {
                    InviteToGroupRequest created = new InviteToGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                InviteToGroupRequest inviteToGroupRequest = (InviteToGroupRequest)obj;
                ProtoBuf.SubItemToken inviteToGroupRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                InviteToGroupRequest inviteToGroupRequestResult = ClientSerializer.Read(inviteToGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(inviteToGroupRequestToken, source);
                obj = inviteToGroupRequestResult;
                break;
            case 91507:
                // When copying this block for a new type, change the class in every spot: the is
                // test, the new expression, the Merge target, the cast and the declared types of
                // the locals. If only the cast is left unchanged, it throws as soon as obj has
                // been converted.
                if (obj != null && !(obj is AcceptInvitationRequest))
                {
                    AcceptInvitationRequest created = new AcceptInvitationRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AcceptInvitationRequest acceptInvitationRequest = (AcceptInvitationRequest)obj;
                ProtoBuf.SubItemToken acceptInvitationRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                AcceptInvitationRequest acceptInvitationRequestResult = ClientSerializer.Read(acceptInvitationRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(acceptInvitationRequestToken, source);
                obj = acceptInvitationRequestResult;
                break;
            case 91508:
                // DeclineInvitationRequest at 91508 pairs with 157044, at keys 35 and 36.
                if (obj != null && !(obj is DeclineInvitationRequest))
                {
                    DeclineInvitationRequest created = new DeclineInvitationRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeclineInvitationRequest declineInvitationRequest = (DeclineInvitationRequest)obj;
                ProtoBuf.SubItemToken declineInvitationRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DeclineInvitationRequest declineInvitationRequestResult = ClientSerializer.Read(declineInvitationRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(declineInvitationRequestToken, source);
                obj = declineInvitationRequestResult;
                break;
            case 91509:
                // ListGroupsRequest at 91509 and ListGroupsResponse at 157045 are keys 37 and 38.
                if (obj != null && !(obj is ListGroupsRequest))
                {
                    ListGroupsRequest created = new ListGroupsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupsRequest listGroupsRequest = (ListGroupsRequest)obj;
                ProtoBuf.SubItemToken listGroupsRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupsRequest listGroupsRequestResult = ClientSerializer.Read(listGroupsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(listGroupsRequestToken, source);
                obj = listGroupsRequestResult;
                break;
            case 91510:
                // PushInvitationsRequest is 91510, and its response is 91510 + 65536 = 157046, at
                // keys 39 and 40.
                if (obj != null && !(obj is PushInvitationsRequest))
                {
                    PushInvitationsRequest created = new PushInvitationsRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                PushInvitationsRequest pushInvitationsRequest = (PushInvitationsRequest)obj;
                ProtoBuf.SubItemToken pushInvitationsRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                PushInvitationsRequest pushInvitationsRequestResult = ClientSerializer.Read(pushInvitationsRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(pushInvitationsRequestToken, source);
                obj = pushInvitationsRequestResult;
                break;
            case 91511:
                // The group data requests run from 91511 to 91513 as get, set and delete. Their
                // responses are 157047 to 157049, and the six types take keys 41 to 46.
                if (obj != null && !(obj is GetGroupDataRequest))
                {
                    GetGroupDataRequest created = new GetGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetGroupDataRequest getGroupDataRequest = (GetGroupDataRequest)obj;
                ProtoBuf.SubItemToken getGroupDataRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                GetGroupDataRequest getGroupDataRequestResult = ClientSerializer.Read(getGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(getGroupDataRequestToken, source);
                obj = getGroupDataRequestResult;
                break;
            case 91512:
                if (obj != null && !(obj is SetGroupDataRequest))
                {
                    // A SetGroupDataRequest made here starts with GroupId 0 and Data null until
                    // the sub-message supplies them, so code reading Data must allow for null when
                    // the payload leaves it out.
                    SetGroupDataRequest created = new SetGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SetGroupDataRequest setGroupDataRequest = (SetGroupDataRequest)obj;
                ProtoBuf.SubItemToken setGroupDataRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                SetGroupDataRequest setGroupDataRequestResult = ClientSerializer.Read(setGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(setGroupDataRequestToken, source);
                obj = setGroupDataRequestResult;
                break;
            case 91513:
                // DeleteGroupDataRequest at 91513 pairs with 157049, at keys 45 and 46.
                if (obj != null && !(obj is DeleteGroupDataRequest))
                {
                    DeleteGroupDataRequest created = new DeleteGroupDataRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeleteGroupDataRequest deleteGroupDataRequest = (DeleteGroupDataRequest)obj;
                ProtoBuf.SubItemToken deleteGroupDataRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DeleteGroupDataRequest deleteGroupDataRequestResult = ClientSerializer.Read(deleteGroupDataRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(deleteGroupDataRequestToken, source);
                obj = deleteGroupDataRequestResult;
                break;
            case 91514:
                // BroadcastToGroupRequest at 91514 is the highest request number and key 47. Its
                // tag, 91514 << 3 | 2 = 732114, still takes three bytes.
                if (obj != null && !(obj is BroadcastToGroupRequest))
                {
                    BroadcastToGroupRequest created = new BroadcastToGroupRequest();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                BroadcastToGroupRequest broadcastToGroupRequest = (BroadcastToGroupRequest)obj;
                ProtoBuf.SubItemToken broadcastToGroupRequestToken = ProtoBuf.ProtoReader.StartSubItem(source);
                BroadcastToGroupRequest broadcastToGroupRequestResult = ClientSerializer.Read(broadcastToGroupRequest, source);
                ProtoBuf.ProtoReader.EndSubItem(broadcastToGroupRequestToken, source);
                obj = broadcastToGroupRequestResult;
                break;
            // This is the first response number, 156773 = 91237 + 65536. The responses from 157029
            // upward mirror the requests from 91493 upward, one to one, with the same gaps.
            case 156773:
                // LoginWithCredentialsResponse is key 3 in Deserialize, right after its request at
                // key 2, although the two field numbers lie 65536 apart.
                if (obj != null && !(obj is LoginWithCredentialsResponse))
                {
                    LoginWithCredentialsResponse created = new LoginWithCredentialsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LoginWithCredentialsResponse loginWithCredentialsResponse = (LoginWithCredentialsResponse)obj;
                ProtoBuf.SubItemToken loginWithCredentialsResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                LoginWithCredentialsResponse loginWithCredentialsResponseResult = ClientSerializer.Read(loginWithCredentialsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(loginWithCredentialsResponseToken, source);
                obj = loginWithCredentialsResponseResult;
                break;
            // ConnectResponse is 157029, the partner of ConnectRequest at 91493. The response
            // block continues from here in the same order as the requests.
            case 157029:
                if (obj != null && !(obj is ConnectResponse))
                {
                    // Trace for field 91493 then 157029: obj is a ConnectRequest when this case
                    // starts, so a ConnectResponse is created here and Merge moves the request's
                    // data into it. The method then carries on with the response.
                    ConnectResponse created = new ConnectResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ConnectResponse connectResponse = (ConnectResponse)obj;
                ProtoBuf.SubItemToken connectResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ConnectResponse connectResponseResult = ClientSerializer.Read(connectResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(connectResponseToken, source);
                obj = connectResponseResult;
                break;
            case 157030:
                // 157030 − 65536 = 91494, which is JoinChannelRequest. JoinChannelResponse is key
                // 10, and its tag is 157030 << 3 | 2 = 1256242.
                if (obj != null && !(obj is JoinChannelResponse))
                {
                    JoinChannelResponse created = new JoinChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                JoinChannelResponse joinChannelResponse = (JoinChannelResponse)obj;
                ProtoBuf.SubItemToken joinChannelResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                JoinChannelResponse joinChannelResponseResult = ClientSerializer.Read(joinChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(joinChannelResponseToken, source);
                obj = joinChannelResponseResult;
                break;
            case 157031:
                // SendMessageToChannelResponse is 157031 and key 12. If it arrives with obj null,
                // this block is passed over and the typed Read gets null.
                if (obj != null && !(obj is SendMessageToChannelResponse))
                {
                    SendMessageToChannelResponse created = new SendMessageToChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SendMessageToChannelResponse sendMessageToChannelResponse = (SendMessageToChannelResponse)obj;
                ProtoBuf.SubItemToken sendMessageToChannelResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                SendMessageToChannelResponse sendMessageToChannelResponseResult = ClientSerializer.Read(sendMessageToChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(sendMessageToChannelResponseToken, source);
                obj = sendMessageToChannelResponseResult;
                break;
            case 157032:
                // GetChannelParticipantsResponse, at 157032 and key 14, is the last response
                // before the gap at 157033.
                if (obj != null && !(obj is GetChannelParticipantsResponse))
                {
                    GetChannelParticipantsResponse created = new GetChannelParticipantsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetChannelParticipantsResponse getChannelParticipantsResponse = (GetChannelParticipantsResponse)obj;
                ProtoBuf.SubItemToken getChannelParticipantsResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                GetChannelParticipantsResponse getChannelParticipantsResponseResult = ClientSerializer.Read(getChannelParticipantsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(getChannelParticipantsResponseToken, source);
                obj = getChannelParticipantsResponseResult;
                break;
            // The number 157032 is followed by 157034, matching the 91496 to 91498 jump among the
            // requests. A field 157033 is skipped by the default branch.
            case 157034:
                // DisconnectResponse is key 16. The response keys change at the gap in the same
                // way: from 157034 on, key = 2 × (field − 157030) + 8, which gives 2 × 4 + 8 = 16
                // here.
                if (obj != null && !(obj is DisconnectResponse))
                {
                    DisconnectResponse created = new DisconnectResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DisconnectResponse disconnectResponse = (DisconnectResponse)obj;
                ProtoBuf.SubItemToken disconnectResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DisconnectResponse disconnectResponseResult = ClientSerializer.Read(disconnectResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(disconnectResponseToken, source);
                obj = disconnectResponseResult;
                break;
            case 157035:
                // LeaveChannelResponse at 157035 gives 2 × 5 + 8 = 18 in Deserialize.
                if (obj != null && !(obj is LeaveChannelResponse))
                {
                    LeaveChannelResponse created = new LeaveChannelResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                LeaveChannelResponse leaveChannelResponse = (LeaveChannelResponse)obj;
                ProtoBuf.SubItemToken leaveChannelResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                LeaveChannelResponse leaveChannelResponseResult = ClientSerializer.Read(leaveChannelResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(leaveChannelResponseToken, source);
                obj = leaveChannelResponseResult;
                break;
            case 157036:
                // ListFriendsResponse is at 157036 and key 20. Its tag, 157036 << 3 | 2 = 1256290,
                // is still three bytes.
                if (obj != null && !(obj is ListFriendsResponse))
                {
                    ListFriendsResponse created = new ListFriendsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListFriendsResponse listFriendsResponse = (ListFriendsResponse)obj;
                ProtoBuf.SubItemToken listFriendsResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListFriendsResponse listFriendsResponseResult = ClientSerializer.Read(listFriendsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(listFriendsResponseToken, source);
                obj = listFriendsResponseResult;
                break;
            case 157037:
                // AddFriendResponse is 157037 and key 22, paired with 91501.
                if (obj != null && !(obj is AddFriendResponse))
                {
                    AddFriendResponse created = new AddFriendResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AddFriendResponse addFriendResponse = (AddFriendResponse)obj;
                ProtoBuf.SubItemToken addFriendResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                AddFriendResponse addFriendResponseResult = ClientSerializer.Read(addFriendResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(addFriendResponseToken, source);
                obj = addFriendResponseResult;
                break;
            case 157038:
                if (obj != null && !(obj is RemoveFriendResponse))
                {
                    RemoveFriendResponse created = new RemoveFriendResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveFriendResponse removeFriendResponse = (RemoveFriendResponse)obj;
                ProtoBuf.SubItemToken removeFriendResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveFriendResponse removeFriendResponseResult = ClientSerializer.Read(removeFriendResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(removeFriendResponseToken, source);
                obj = removeFriendResponseResult;
                break;
            case 157039:
                // CreateGroupResponse is 157039 and key 26, paired with 91503.
                if (obj != null && !(obj is CreateGroupResponse))
                {
                    CreateGroupResponse created = new CreateGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                CreateGroupResponse createGroupResponse = (CreateGroupResponse)obj;
                ProtoBuf.SubItemToken createGroupResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                CreateGroupResponse createGroupResponseResult = ClientSerializer.Read(createGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(createGroupResponseToken, source);
                obj = createGroupResponseResult;
                break;
            case 157040:
                // RemoveGroupMemberResponse is 157040 and key 28.
                if (obj != null && !(obj is RemoveGroupMemberResponse))
                {
                    RemoveGroupMemberResponse created = new RemoveGroupMemberResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                RemoveGroupMemberResponse removeGroupMemberResponse = (RemoveGroupMemberResponse)obj;
                ProtoBuf.SubItemToken removeGroupMemberResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                RemoveGroupMemberResponse removeGroupMemberResponseResult = ClientSerializer.Read(removeGroupMemberResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(removeGroupMemberResponseToken, source);
                obj = removeGroupMemberResponseResult;
                break;
            case 157041:
                // ListGroupMembersResponse is 157041 and key 30.
                if (obj != null && !(obj is ListGroupMembersResponse))
                {
                    ListGroupMembersResponse created = new ListGroupMembersResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupMembersResponse listGroupMembersResponse = (ListGroupMembersResponse)obj;
                ProtoBuf.SubItemToken listGroupMembersResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupMembersResponse listGroupMembersResponseResult = ClientSerializer.Read(listGroupMembersResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(listGroupMembersResponseToken, source);
                obj = listGroupMembersResponseResult;
                break;
            case 157042:
                // InviteToGroupResponse opens the invitation responses at 157042 to 157044, which
                // take keys 32, 34 and 36.
                if (obj != null && !(obj is InviteToGroupResponse))
                {
                    InviteToGroupResponse created = new InviteToGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                InviteToGroupResponse inviteToGroupResponse = (InviteToGroupResponse)obj;
                ProtoBuf.SubItemToken inviteToGroupResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                InviteToGroupResponse inviteToGroupResponseResult = ClientSerializer.Read(inviteToGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(inviteToGroupResponseToken, source);
                obj = inviteToGroupResponseResult;
                break;
            case 157043:
                if (obj != null && !(obj is AcceptInvitationResponse))
                {
                    AcceptInvitationResponse created = new AcceptInvitationResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                AcceptInvitationResponse acceptInvitationResponse = (AcceptInvitationResponse)obj;
                ProtoBuf.SubItemToken acceptInvitationResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                AcceptInvitationResponse acceptInvitationResponseResult = ClientSerializer.Read(acceptInvitationResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(acceptInvitationResponseToken, source);
                obj = acceptInvitationResponseResult;
                break;
            case 157044:
                if (obj != null && !(obj is DeclineInvitationResponse))
                {
                    DeclineInvitationResponse created = new DeclineInvitationResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeclineInvitationResponse declineInvitationResponse = (DeclineInvitationResponse)obj;
                ProtoBuf.SubItemToken declineInvitationResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DeclineInvitationResponse declineInvitationResponseResult = ClientSerializer.Read(declineInvitationResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(declineInvitationResponseToken, source);
                obj = declineInvitationResponseResult;
                break;
            case 157045:
                // ListGroupsResponse is 157045 and key 38.
                if (obj != null && !(obj is ListGroupsResponse))
                {
                    ListGroupsResponse created = new ListGroupsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                ListGroupsResponse listGroupsResponse = (ListGroupsResponse)obj;
                ProtoBuf.SubItemToken listGroupsResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                ListGroupsResponse listGroupsResponseResult = ClientSerializer.Read(listGroupsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(listGroupsResponseToken, source);
                obj = listGroupsResponseResult;
                break;
            case 157046:
                // PushInvitationsResponse at 157046 matches 91510 and takes key 40.
                if (obj != null && !(obj is PushInvitationsResponse))
                {
                    PushInvitationsResponse created = new PushInvitationsResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                PushInvitationsResponse pushInvitationsResponse = (PushInvitationsResponse)obj;
                ProtoBuf.SubItemToken pushInvitationsResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                PushInvitationsResponse pushInvitationsResponseResult = ClientSerializer.Read(pushInvitationsResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(pushInvitationsResponseToken, source);
                obj = pushInvitationsResponseResult;
                break;
            case 157047:
                // GetGroupDataResponse, SetGroupDataResponse and DeleteGroupDataResponse follow at
                // 157047 to 157049, with keys 42, 44 and 46.
                if (obj != null && !(obj is GetGroupDataResponse))
                {
                    GetGroupDataResponse created = new GetGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                GetGroupDataResponse getGroupDataResponse = (GetGroupDataResponse)obj;
                ProtoBuf.SubItemToken getGroupDataResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                GetGroupDataResponse getGroupDataResponseResult = ClientSerializer.Read(getGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(getGroupDataResponseToken, source);
                obj = getGroupDataResponseResult;
                break;
            case 157048:
                if (obj != null && !(obj is SetGroupDataResponse))
                {
                    SetGroupDataResponse created = new SetGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                SetGroupDataResponse setGroupDataResponse = (SetGroupDataResponse)obj;
                ProtoBuf.SubItemToken setGroupDataResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                SetGroupDataResponse setGroupDataResponseResult = ClientSerializer.Read(setGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(setGroupDataResponseToken, source);
                obj = setGroupDataResponseResult;
                break;
            case 157049:
                if (obj != null && !(obj is DeleteGroupDataResponse))
                {
                    DeleteGroupDataResponse created = new DeleteGroupDataResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                DeleteGroupDataResponse deleteGroupDataResponse = (DeleteGroupDataResponse)obj;
                ProtoBuf.SubItemToken deleteGroupDataResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                DeleteGroupDataResponse deleteGroupDataResponseResult = ClientSerializer.Read(deleteGroupDataResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(deleteGroupDataResponseToken, source);
                obj = deleteGroupDataResponseResult;
                break;
            // 157050 is the last known number, paired with 91514 for BroadcastToGroupRequest. Any
            // higher number is skipped as unknown.
            case 157050:
                // BroadcastToGroupResponse is key 48, and 157050 − 65536 = 91514 confirms its
                // pairing with the last request.
                if (obj != null && !(obj is BroadcastToGroupResponse))
                {
                    BroadcastToGroupResponse created = new BroadcastToGroupResponse();
                    ProtoBuf.ProtoReader.NoteObject(created, source);
                    obj = (ISerializableMessage)ProtoBuf.ProtoReader.Merge(source, obj, created);
                }
                BroadcastToGroupResponse broadcastToGroupResponse = (BroadcastToGroupResponse)obj;
                ProtoBuf.SubItemToken broadcastToGroupResponseToken = ProtoBuf.ProtoReader.StartSubItem(source);
                BroadcastToGroupResponse broadcastToGroupResponseResult = ClientSerializer.Read(broadcastToGroupResponse, source);
                ProtoBuf.ProtoReader.EndSubItem(broadcastToGroupResponseToken, source);
                obj = broadcastToGroupResponseResult;
                break;
            // Any field number not listed above lands here, including numbers added by a newer
            // peer. Its payload is skipped and reading goes on with the next field.
            default:
                // An unknown field cannot be skipped while there is no instance to return. With
                // obj still null, the reader stops with an exception, so a message whose first
                // field is unknown fails even if a known field follows.
                if (obj == null)
                {
                    // The interface is passed as the type that could not be made, since with obj
                    // null no concrete class has been chosen and ISerializableMessage itself
                    // cannot be instantiated.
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
            // Reaching this point with obj null means no case ran, since an unknown field with
            // null throws earlier, unless a typed Read returned null. A zero-length payload under
            // key 50 is the plain example. A non-null obj passed in with an empty payload is
            // returned unchanged.
            TypeModel.ThrowCannotCreateInstance(typeof(ISerializableMessage));
            obj = null;
        }
        // The returned object may be a different instance, and a different concrete type, from the
        // one the caller passed. Callers must use this return value.
        return obj;
    }
}
