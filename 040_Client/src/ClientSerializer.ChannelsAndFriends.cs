/*
 * Converts the channel, chat and friend request and response objects to and from the protobuf wire
 * format, as part of a TypeModel that pairs each message type with a static Write and Read
 * overload. Each Write emits the object's members under fixed field numbers. It leaves out null
 * strings, lists and sub-objects, but always writes value-type members. Each Read walks the field
 * headers until the reader reports zero, creating and registering the target object on first need,
 * filling known fields and skipping unknown ones. Read returns an object even for an empty
 * message. User values are framed with StartSubItem/EndSubItem and handed to the
 * ISerializableMessage overloads.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using TeltaTro.AccountSystem.Client.DTOs;
using TeltaTro.Common.ServiceCommunication;
using TeltaTro.ChatAndFriends.Client.DTOs;

public sealed partial class ClientSerializer : TypeModel
{
    // ChatAndFriends
    private static void Write(SendMessageToChannelRequest instance, ProtoWriter dest)
    {
        // Field numbers 1 to 4 form the wire contract with the other side, so renumbering a field
        // or changing its wire type makes old and new peers misread each other. A null ChannelName
        // or TextMessage is left out entirely, so the reader sees that field as absent rather than
        // as an empty string.
        string channelName = instance.ChannelName;
        if (channelName != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
        string textMessage = instance.TextMessage;
        if (textMessage != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(textMessage, dest);
        }
        // Both timestamps are written on every call, even when they hold their default value. The
        // header uses the length-delimited wire type because BclHelpers encodes a DateTime as a
        // nested message, and Read expects that same layout for fields 3 and 4.
        System.DateTime senderLocalTime = instance.SenderLocalTime;
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        BclHelpers.WriteDateTime(senderLocalTime, dest);
        System.DateTime senderUtcTime = instance.SenderUtcTime;
        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
        BclHelpers.WriteDateTime(senderUtcTime, dest);
    }

    /// <summary>
    /// Merges fields from the reader into instance, or into a new object when instance is null.
    /// ReadFieldHeader returns zero at the end of the current message or sub-item, which ends the
    /// loop. Fields may arrive in any order, and a repeated field number overwrites the earlier
    /// value.
    /// </summary>
    private static SendMessageToChannelRequest Read(SendMessageToChannelRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            string text;
            switch (field)
            {
                default:
                    // Every branch, including the one for unknown fields, creates the object
                    // before consuming the field. The object is therefore created and passed to
                    // NoteObject once, at the first field, before any of its data is read.
                    if (instance == null)
                    {
                        SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // Unknown field numbers are consumed and dropped, so a sender that adds extra
                    // fields does not break this reader.
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    text = source.ReadString();
                    // Because of the null check, ChannelName is only overwritten with a real
                    // string; otherwise an existing value on a passed-in instance survives.
                    if (text != null)
                    {
                        instance.ChannelName = text;
                    }
                    break;
                case 2:
                    if (instance == null)
                    {
                        SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    text = source.ReadString();
                    if (text != null)
                    {
                        instance.TextMessage = text;
                    }
                    break;
                case 3:
                    if (instance == null)
                    {
                        SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // ReadDateTime consumes the nested timestamp that Write produced under a
                    // length-delimited header. The local variable time declared here is reused by
                    // case 4, because all switch sections share one scope.
                    System.DateTime time = BclHelpers.ReadDateTime(source);
                    instance.SenderLocalTime = time;
                    break;
                case 4:
                    if (instance == null)
                    {
                        SendMessageToChannelRequest created = new SendMessageToChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    time = BclHelpers.ReadDateTime(source);
                    instance.SenderUtcTime = time;
                    break;
            }
        }
        // An empty message still yields a fresh, registered object. Since a non-null instance is
        // returned as is, the result of Read is never null.
        if (instance == null)
        {
            SendMessageToChannelRequest created = new SendMessageToChannelRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Success is written even when false, so the reader always sees field 1; WriteBoolean encodes
    /// it as a single varint byte, 0 or 1.
    /// </summary>
    private static void Write(SendMessageToChannelResponse instance, ProtoWriter dest)
    {
        bool success = instance.Success;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(success, dest);
    }

    /// <summary>
    /// Same loop as the other readers, but only field 1 is recognised; if field 1 is missing,
    /// Success keeps whatever value the object already had.
    /// </summary>
    private static SendMessageToChannelResponse Read(SendMessageToChannelResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        SendMessageToChannelResponse created = new SendMessageToChannelResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        SendMessageToChannelResponse created = new SendMessageToChannelResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // ReadBoolean reads the varint written by Write; a later duplicate of field 1
                    // overwrites this value.
                    bool success = source.ReadBoolean();
                    instance.Success = success;
                    break;
            }
        }
        if (instance == null)
        {
            SendMessageToChannelResponse created = new SendMessageToChannelResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Matches the channel name handling of the send request: field 1 is written only when
    /// ChannelName is non-null.
    /// </summary>
    private static void Write(GetChannelParticipantsRequest instance, ProtoWriter dest)
    {
        string channelName = instance.ChannelName;
        if (channelName != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
    }

    /// <summary>
    /// Reads ChannelName from field 1 and drops everything else; an empty message still returns a
    /// new object.
    /// </summary>
    private static GetChannelParticipantsRequest Read(GetChannelParticipantsRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            string text;
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        GetChannelParticipantsRequest created = new GetChannelParticipantsRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        GetChannelParticipantsRequest created = new GetChannelParticipantsRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    text = source.ReadString();
                    if (text != null)
                    {
                        instance.ChannelName = text;
                    }
                    break;
            }
        }
        if (instance == null)
        {
            GetChannelParticipantsRequest created = new GetChannelParticipantsRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    private static void Write(GetChannelParticipantsResponse instance, ProtoWriter dest)
    {
        // Participants are written as a repeated field: each User gets its own field-1 header and
        // its own length-delimited sub-item, rather than one packed block. A null list and an
        // empty list both produce no bytes, so a reader cannot tell them apart.
        System.Collections.Generic.List<User> participants = instance.Participants;
        if (participants != null)
        {
            // List<User>.Enumerator throws from MoveNext if the list changes during the loop, so
            // the list must not be modified while it is being written. The finally block disposes
            // the enumerator even when a nested Write throws.
            System.Collections.Generic.List<User>.Enumerator enumerator = participants.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    User user = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem opens the length-delimited frame and EndSubItem closes it once
                    // the User's bytes are written. The two calls must pair up, with the User
                    // written strictly between them.
                    SubItemToken token = ProtoWriter.StartSubItem(user, dest);
                    Write((ISerializableMessage) user, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }

    /// <summary>
    /// Rebuilds Participants from repeated field-1 entries, appending to any list already on the
    /// instance.
    /// </summary>
    private static GetChannelParticipantsResponse Read(GetChannelParticipantsResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        GetChannelParticipantsResponse created = new GetChannelParticipantsResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        GetChannelParticipantsResponse created = new GetChannelParticipantsResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // The list currently on the instance is kept in original so the code can later
                    // tell whether it created a new list. An existing list is appended to in place
                    // and needs no reassignment.
                    System.Collections.Generic.List<User> list = instance.Participants;
                    System.Collections.Generic.List<User> original = list;
                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<User>();
                    }
                    // The do/while reads every consecutive entry with this field number in one
                    // pass. For example, three field-1 users back to back are all read here, and
                    // TryReadFieldHeader stops at the next different number. If another run of
                    // field 1 comes later, case 1 runs again and appends to the list already
                    // assigned.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Passing null asks the ISerializableMessage overload to produce a new
                        // object for each element. If that overload returns anything other than a
                        // User, this cast throws.
                        User user = (User) Read((ISerializableMessage) null, source);
                        ProtoReader.EndSubItem(token, source);
                        list.Add(user);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // Only a newly created list is stored back; when original and list are the
                    // same reference, the elements were already added in place.
                    System.Collections.Generic.List<User> assigned = (original == list) ? null : list;
                    if (assigned != null)
                    {
                        instance.Participants = assigned;
                    }
                    break;
            }
        }
        if (instance == null)
        {
            GetChannelParticipantsResponse created = new GetChannelParticipantsResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// DisconnectRequest carries no fields, so it serializes to zero bytes.
    /// </summary>
    private static void Write(DisconnectRequest instance, ProtoWriter dest)
    {
    }

    /// <summary>
    /// With no known fields, the loop only skips whatever arrives. The result is a default
    /// DisconnectRequest, or the passed-in instance unchanged.
    /// </summary>
    private static DisconnectRequest Read(DisconnectRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                DisconnectRequest created = new DisconnectRequest();
                ProtoReader.NoteObject(created, source);
                instance = created;
            }
            source.SkipField();
        }
        if (instance == null)
        {
            DisconnectRequest created = new DisconnectRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// No fields to write, so the message is empty on the wire.
    /// </summary>
    private static void Write(DisconnectResponse instance, ProtoWriter dest)
    {
    }

    /// <summary>
    /// Every field present is skipped, so the returned object never carries data from the stream.
    /// </summary>
    private static DisconnectResponse Read(DisconnectResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                DisconnectResponse created = new DisconnectResponse();
                ProtoReader.NoteObject(created, source);
                instance = created;
            }
            source.SkipField();
        }
        if (instance == null)
        {
            DisconnectResponse created = new DisconnectResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Same single-field layout as GetChannelParticipantsRequest: ChannelName on field 1, left out
    /// when null.
    /// </summary>
    private static void Write(LeaveChannelRequest instance, ProtoWriter dest)
    {
        string channelName = instance.ChannelName;
        if (channelName != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
    }

    /// <summary>
    /// Reads only ChannelName from field 1; any other field number is skipped.
    /// </summary>
    private static LeaveChannelRequest Read(LeaveChannelRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            string text;
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        LeaveChannelRequest created = new LeaveChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        LeaveChannelRequest created = new LeaveChannelRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    text = source.ReadString();
                    if (text != null)
                    {
                        instance.ChannelName = text;
                    }
                    break;
            }
        }
        if (instance == null)
        {
            LeaveChannelRequest created = new LeaveChannelRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// An empty message; serialization writes nothing.
    /// </summary>
    private static void Write(LeaveChannelResponse instance, ProtoWriter dest)
    {
    }

    /// <summary>
    /// Skips every incoming field and returns either the passed-in object or a fresh one.
    /// </summary>
    private static LeaveChannelResponse Read(LeaveChannelResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                LeaveChannelResponse created = new LeaveChannelResponse();
                ProtoReader.NoteObject(created, source);
                instance = created;
            }
            source.SkipField();
        }
        if (instance == null)
        {
            LeaveChannelResponse created = new LeaveChannelResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// AccountId is a value type and is written on every call. BclHelpers.WriteGuid emits it as a
    /// nested message, which is why the header uses the length-delimited wire type.
    /// </summary>
    private static void Write(ListFriendsRequest instance, ProtoWriter dest)
    {
        System.Guid accountId = instance.AccountId;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(accountId, dest);
    }

    private static ListFriendsRequest Read(ListFriendsRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        ListFriendsRequest created = new ListFriendsRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        ListFriendsRequest created = new ListFriendsRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // ReadGuid consumes the nested message written by WriteGuid. A message without
                    // field 1 leaves AccountId untouched.
                    System.Guid id = BclHelpers.ReadGuid(source);
                    instance.AccountId = id;
                    break;
            }
        }
        if (instance == null)
        {
            ListFriendsRequest created = new ListFriendsRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Friends uses the same repeated layout as Participants: one field-1 header and sub-item per
    /// User, and nothing at all for a null or empty list.
    /// </summary>
    private static void Write(ListFriendsResponse instance, ProtoWriter dest)
    {
        System.Collections.Generic.List<User> friends = instance.Friends;
        if (friends != null)
        {
            // The list must not change while this loop runs, or MoveNext throws. The finally block
            // disposes the enumerator even if writing a User throws part way.
            System.Collections.Generic.List<User>.Enumerator enumerator = friends.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    User user = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(user, dest);
                    Write((ISerializableMessage) user, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
    }

    /// <summary>
    /// Same list-merging reader as GetChannelParticipantsResponse, filling Friends instead of
    /// Participants.
    /// </summary>
    private static ListFriendsResponse Read(ListFriendsResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        ListFriendsResponse created = new ListFriendsResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        ListFriendsResponse created = new ListFriendsResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    System.Collections.Generic.List<User> list = instance.Friends;
                    System.Collections.Generic.List<User> original = list;
                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<User>();
                    }
                    // Consecutive field-1 entries are read in a single pass of this case until
                    // TryReadFieldHeader sees a different number or the end. The field number is
                    // captured first because the loop compares against it on every step.
                    int fieldNumber = source.FieldNumber;
                    do
                    {
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        User user = (User) Read((ISerializableMessage) null, source);
                        ProtoReader.EndSubItem(token, source);
                        list.Add(user);
                    } while (source.TryReadFieldHeader(fieldNumber));
                    // The list is reassigned only when a fresh list was created because Friends
                    // was null; otherwise the users were appended to the existing list.
                    System.Collections.Generic.List<User> assigned = (original == list) ? null : list;
                    if (assigned != null)
                    {
                        instance.Friends = assigned;
                    }
                    break;
            }
        }
        if (instance == null)
        {
            ListFriendsResponse created = new ListFriendsResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// FriendAccountId is written on every call under field 1 as a nested Guid message.
    /// </summary>
    private static void Write(AddFriendRequest instance, ProtoWriter dest)
    {
        System.Guid friendAccountId = instance.FriendAccountId;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(friendAccountId, dest);
    }

    private static AddFriendRequest Read(AddFriendRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        AddFriendRequest created = new AddFriendRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        AddFriendRequest created = new AddFriendRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // A repeated field 1 overwrites the earlier id, so the last occurrence wins.
                    System.Guid id = BclHelpers.ReadGuid(source);
                    instance.FriendAccountId = id;
                    break;
            }
        }
        if (instance == null)
        {
            AddFriendRequest created = new AddFriendRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Friend is optional: a null Friend writes nothing, while a present one is framed as a
    /// sub-item and passed to the ISerializableMessage Write.
    /// </summary>
    private static void Write(AddFriendResponse instance, ProtoWriter dest)
    {
        User friend = instance.Friend;
        if (friend != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            SubItemToken token = ProtoWriter.StartSubItem(friend, dest);
            Write((ISerializableMessage) friend, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Reads the single optional User from field 1, handing any Friend already on the instance to
    /// the nested Read.
    /// </summary>
    private static AddFriendResponse Read(AddFriendResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        AddFriendResponse created = new AddFriendResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        AddFriendResponse created = new AddFriendResponse();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    // The current Friend is passed to the nested Read along with the reader.
                    // Whatever comes back is stored only when non-null, so a null result keeps the
                    // existing Friend.
                    User existing = instance.Friend;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    User read = (User) Read((ISerializableMessage) existing, source);
                    // EndSubItem must follow the nested Read so the reader is back in the outer
                    // message before the loop reads the next field header.
                    ProtoReader.EndSubItem(token, source);
                    User friend = read;
                    if (friend != null)
                    {
                        instance.Friend = friend;
                    }
                    break;
            }
        }
        if (instance == null)
        {
            AddFriendResponse created = new AddFriendResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// Same layout as AddFriendRequest: FriendAccountId is always written on field 1 as a nested
    /// Guid.
    /// </summary>
    private static void Write(RemoveFriendRequest instance, ProtoWriter dest)
    {
        System.Guid friendAccountId = instance.FriendAccountId;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(friendAccountId, dest);
    }

    /// <summary>
    /// Reads FriendAccountId from field 1 and skips every other field.
    /// </summary>
    private static RemoveFriendRequest Read(RemoveFriendRequest instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                default:
                    if (instance == null)
                    {
                        RemoveFriendRequest created = new RemoveFriendRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    source.SkipField();
                    break;
                case 1:
                    if (instance == null)
                    {
                        RemoveFriendRequest created = new RemoveFriendRequest();
                        ProtoReader.NoteObject(created, source);
                        instance = created;
                    }
                    System.Guid id = BclHelpers.ReadGuid(source);
                    instance.FriendAccountId = id;
                    break;
            }
        }
        if (instance == null)
        {
            RemoveFriendRequest created = new RemoveFriendRequest();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// RemoveFriendResponse has no members on the wire, so nothing is written.
    /// </summary>
    private static void Write(RemoveFriendResponse instance, ProtoWriter dest)
    {
    }

    /// <summary>
    /// Drains and ignores every field, and returns either the passed-in object or a new one.
    /// </summary>
    private static RemoveFriendResponse Read(RemoveFriendResponse instance, ProtoReader source)
    {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (instance == null)
            {
                RemoveFriendResponse created = new RemoveFriendResponse();
                ProtoReader.NoteObject(created, source);
                instance = created;
            }
            source.SkipField();
        }
        if (instance == null)
        {
            RemoveFriendResponse created = new RemoveFriendResponse();
            ProtoReader.NoteObject(created, source);
            instance = created;
        }
        return instance;
    }

    /// <summary>
    /// GroupName on field 1 is left out when null, while Capacity and IsPersistent are written on
    /// every call.
    /// </summary>
    private static void Write(CreateGroupRequest instance, ProtoWriter dest)
    {
        string groupName = instance.GroupName;
        if (groupName != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(groupName, dest);
        }
        // WriteInt32 with the varint wire type keeps small positive values short and makes
        // negative ones long. For example, a Capacity of 100 takes one byte, 300 takes two, and -1
        // is sign-extended to ten bytes.
        int capacity = instance.Capacity;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(capacity, dest);
        // IsPersistent goes on field 3 as a 0 or 1 varint and is written even when false.
        bool isPersistent = instance.IsPersistent;
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isPersistent, dest);
    }

}
