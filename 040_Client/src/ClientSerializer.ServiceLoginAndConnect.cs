/*
 * Encodes and decodes, field by field with protobuf-net, the messages for service errors and
 * responses, login, connect, channel joins and chat groups, as one part of a partial
 * ClientSerializer derived from TypeModel. Each message type has a static Write that emits its
 * fields under fixed field numbers. Each also has a static Read that walks field headers until the
 * reader reports the end of the current message. Nested payloads and group members travel as
 * length-prefixed sub-items, so each StartSubItem must be paired with its EndSubItem in the same
 * order on both sides. Read overloads take an existing instance to merge into, or null to build a
 * new one.
 */
using System;
using System.Collections.Generic;
using TeltaTro.AccountSystem.Client.DTOs;
using TeltaTro.ChatAndFriends.Client.DTOs;
using TeltaTro.Common;
using TeltaTro.Common.ServiceCommunication;
using ProtoBuf;
using ProtoBuf.Meta;
using GroupDataEntry = TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry;

public sealed partial class ClientSerializer : TypeModel {
    /// <summary>
    /// A null ErrorMessage writes nothing at all, so such an error is zero bytes long; when present
    /// it starts with header byte 0x0A (field 1, wire type 2).
    /// </summary>
    static void Write(ServiceError val, ProtoWriter dest) {
        var errorMessage = val.ErrorMessage;
        if (errorMessage != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(errorMessage, dest);
        }
    }

    /// <summary>
    /// The loop stops when ReadFieldHeader returns 0, the end of this message or sub-item. obj is
    /// created on the first field and registered with NoteObject so the reader tracks the instance.
    /// Unknown field numbers are skipped, so extra fields from a sender do not break decoding.
    /// </summary>
    static ServiceError Read(ServiceError obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
                var errorMessage  = source.ReadString();
                // Only a non-null string is assigned, so merging into an existing instance keeps
                // its old message unless the stream carries one.
                if (errorMessage != null) obj.ErrorMessage = errorMessage;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
                source.SkipField();
            }
        // An empty message still yields a new instance, so this method never returns null.
        if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
        return obj;
    }

    /// <summary>
    /// ErrorDescription is optional and Payload is optional, but OperationId is written in every
    /// case.
    /// </summary>
    static void Write(ServiceResponse val, ProtoWriter dest) {
        var errorDescription = val.ErrorDescription;
        if (errorDescription != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(errorDescription, dest);
        }
        // OperationId is written even when 0. As an int32 varint, 5 becomes header byte 0x10
        // (field 2, wire type 0) followed by 0x05, while a negative value sign-extends to ten
        // bytes.
        int operationId = val.OperationId;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(operationId, dest);
        var payload = val.Payload;
        if (payload != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            // StartSubItem reserves the length prefix and EndSubItem fills it in after the nested
            // Write. This makes field 3 a length-delimited block that a reader can skip whole.
            var token = ProtoWriter.StartSubItem(payload, dest);
            Write(payload, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Field order on the wire does not matter here. Each branch handles one field number, and a
    /// repeated scalar field simply overwrites the earlier value.
    /// </summary>
    static ServiceResponse Read(ServiceResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                var errorDescription  = source.ReadString();
                if (errorDescription != null) obj.ErrorDescription = errorDescription;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                int operationId = source.ReadInt32();
                obj.OperationId = operationId;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                // The current payload is passed down so the nested Read merges into it instead of
                // replacing it. The result is assigned back only when non-null.
                var existingPayload = obj.Payload;
                // Between StartSubItem and EndSubItem the nested Read sees only the payload's
                // bytes, so its ReadFieldHeader returns 0 at the payload end, not at the end of
                // the response.
                var token = ProtoReader.StartSubItem(source);
                var payload = Read(existingPayload, source);
                ProtoReader.EndSubItem(token, source);
                if (payload != null) obj.Payload = payload;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
        return obj;
    }

    /// <summary>
    /// Only field number 3 is used. A null Payload makes the message empty on the wire.
    /// </summary>
    static void Write(PhotonClientMessage val, ProtoWriter dest) {
        var payload = val.Payload;
        if (payload != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(payload, dest);
            Write(payload, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Any field number other than 3, including 1 and 2, is skipped. Payload merging works as in
    /// the ServiceResponse reader.
    /// </summary>
    static PhotonClientMessage Read(PhotonClientMessage obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
                var existingPayload = obj.Payload;
                var token = ProtoReader.StartSubItem(source);
                var payload = Read(existingPayload, source);
                ProtoReader.EndSubItem(token, source);
                if (payload != null) obj.Payload = payload;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
        return obj;
    }

    /// <summary>
    /// AppKey is always written as field 5, since a Guid cannot be null. BclHelpers encodes it as a
    /// nested length-delimited value, which is why the header uses WireType.String. Email and
    /// Password follow as fields 6 and 7 only when non-null.
    /// </summary>
    static void Write(LoginWithCredentialsRequest val, ProtoWriter dest) {
        var appKey = val.AppKey;
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        BclHelpers.WriteGuid(appKey, dest);
        var email = val.Email;
        if (email != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            ProtoWriter.WriteString(email, dest);
        }
        var password = val.Password;
        if (password != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(password, dest);
        }
    }

    /// <summary>
    /// Fields 5 to 7 map to AppKey, Email and Password. If field 5 appears twice, the later Guid
    /// wins because each occurrence overwrites AppKey.
    /// </summary>
    static LoginWithCredentialsRequest Read(LoginWithCredentialsRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 5) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                Guid appKey = BclHelpers.ReadGuid(source);
                obj.AppKey = appKey;
            } else if (field == 6) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                var email = source.ReadString();
                if (email != null) obj.Email = email;
            } else if (field == 7) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                var password = source.ReadString();
                if (password != null) obj.Password = password;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
        return obj;
    }

    /// <summary>
    /// SessionHash is written whatever its value, so the response always carries field 1.
    /// </summary>
    static void Write(LoginWithCredentialsResponse val, ProtoWriter dest) {
        var sessionHash = val.SessionHash;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(sessionHash, dest);
    }

    /// <summary>
    /// Any field other than 1 is skipped, and an empty stream yields an instance whose SessionHash
    /// is the Guid default.
    /// </summary>
    static LoginWithCredentialsResponse Read(LoginWithCredentialsResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
                Guid sessionHash = BclHelpers.ReadGuid(source);
                obj.SessionHash = sessionHash;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
        return obj;
    }

    /// <summary>
    /// AccountId and IsOnline are always written, and a Boolean goes out as one varint byte, 0 or
    /// 1, after header 0x10. FriendshipOrigin is omitted when null.
    /// </summary>
    static void Write(User val, ProtoWriter dest) {
        var accountId = val.AccountId;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(accountId, dest);
        bool isOnline = val.IsOnline;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isOnline, dest);
        var friendshipOrigin = val.FriendshipOrigin;
        if (friendshipOrigin != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(friendshipOrigin, dest);
        }
    }

    /// <summary>
    /// Each field assignment is independent, so a stream holding only field 2 leaves AccountId at
    /// its default and FriendshipOrigin unset.
    /// </summary>
    static User Read(User obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                Guid accountId = BclHelpers.ReadGuid(source);
                obj.AccountId = accountId;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                bool isOnline = source.ReadBoolean();
                obj.IsOnline = isOnline;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                var friendshipOrigin = source.ReadString();
                if (friendshipOrigin != null) obj.FriendshipOrigin = friendshipOrigin;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
        return obj;
    }

    /// <summary>
    /// Id, IsPersistent and Capacity are always written as varints, and GroupName and ChannelName
    /// only when non-null.
    /// </summary>
    static void Write(Group val, ProtoWriter dest) {
        int id = val.Id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(id, dest);
        var groupName = val.GroupName;
        if (groupName != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(groupName, dest);
        }
        var channelName = val.ChannelName;
        if (channelName != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
        bool isPersistent = val.IsPersistent;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(isPersistent, dest);
        int capacity = val.Capacity;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(capacity, dest);
        // Members is a repeated field 6 with one length-prefixed sub-item per User, not packed. A
        // null list and an empty list both write nothing, so either reads back as Members unset on
        // a new Group.
        var members = val.Members;
        if (members != null) {
            foreach (User current in members) {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                var token = ProtoWriter.StartSubItem(current, dest);
                // The cast picks the ISerializableMessage overload of Write rather than the User
                // overload, so each member is encoded through that path.
                Write((ISerializableMessage)current, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
        }
    }

    static Group Read(Group obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                int id = source.ReadInt32();
                obj.Id = id;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                var groupName = source.ReadString();
                if (groupName != null) obj.GroupName = groupName;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                var channelName = source.ReadString();
                if (channelName != null) obj.ChannelName = channelName;
            } else if (field == 4) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                bool isPersistent = source.ReadBoolean();
                obj.IsPersistent = isPersistent;
            } else if (field == 5) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                int capacity = source.ReadInt32();
                obj.Capacity = capacity;
            } else if (field == 6) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                // An existing Members list is reused so that field-6 entries append to what obj
                // already holds; a new list is made only when Members is null.
                var list = obj.Members;
                var original = list;
                if (list == null) list = new List<User>();
                // The field number is kept so the do-while can consume consecutive field-6 entries
                // without going back through the outer loop.
                int memberFieldNumber = source.FieldNumber;
                do {
                    var token = ProtoReader.StartSubItem(source);
                    // Each member is read with a null seed, so every element is a new object. The
                    // cast to User throws InvalidCastException if that overload returns another
                    // type.
                    var member = (User)Read((ISerializableMessage)null, source);
                    ProtoReader.EndSubItem(token, source);
                    list.Add(member);
                } while (source.TryReadFieldHeader(memberFieldNumber));
                // Members is assigned only when a new list was made here, because an existing list
                // was filled in place. For example, with Members null and three field-6 entries,
                // one new list of three Users is assigned.
                original = list == original ? null : list;
                if (original != null) obj.Members = original;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
        return obj;
    }

    /// <summary>
    /// Key and Value are each written only when non-null, so an entry with both null is empty on
    /// the wire.
    /// </summary>
    static void Write(GroupDataEntry val, ProtoWriter dest) {
        var key = val.Key;
        if (key != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(key, dest);
        }
        var value = val.Value;
        if (value != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(value, dest);
        }
    }

    /// <summary>
    /// A null Key or Value read from the stream is not assigned, so merging keeps the values
    /// already on obj.
    /// </summary>
    static GroupDataEntry Read(GroupDataEntry obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                var key  = source.ReadString();
                if (key != null) obj.Key = key;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                var value = source.ReadString();
                if (value != null) obj.Value = value;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
        return obj;
    }

    /// <summary>
    /// AccountSystemSession is always written as field 1, using the same BclHelpers Guid encoding
    /// as SessionHash in the login response.
    /// </summary>
    static void Write(ConnectRequest val, ProtoWriter dest) {
        var accountSystemSession = val.AccountSystemSession;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(accountSystemSession, dest);
    }

    /// <summary>
    /// Only field 1 is read, and each occurrence replaces AccountSystemSession.
    /// </summary>
    static ConnectRequest Read(ConnectRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
                Guid accountSystemSession = BclHelpers.ReadGuid(source);
                obj.AccountSystemSession = accountSystemSession;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
        return obj;
    }

    /// <summary>
    /// IdentityHash is written unconditionally as field 1.
    /// </summary>
    static void Write(ConnectResponse val, ProtoWriter dest) {
        var identityHash = val.IdentityHash;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(identityHash, dest);
    }

    /// <summary>
    /// Reads field 1 into IdentityHash and skips every other field.
    /// </summary>
    static ConnectResponse Read(ConnectResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
                Guid identityHash = BclHelpers.ReadGuid(source);
                obj.IdentityHash = identityHash;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
        return obj;
    }

    /// <summary>
    /// A null ChannelName writes nothing, and Read then returns an instance with ChannelName left
    /// unset.
    /// </summary>
    static void Write(JoinChannelRequest val, ProtoWriter dest) {
        var channelName = val.ChannelName;
        if (channelName != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
    }

    /// <summary>
    /// Only field 1 is read, and a non-null string replaces any ChannelName already on obj.
    /// </summary>
    static JoinChannelRequest Read(JoinChannelRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
                var channelName  = source.ReadString();
                if (channelName != null) obj.ChannelName = channelName;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
        return obj;
    }

    /// <summary>
    /// Uses the same layout as JoinChannelRequest, one optional string in field 1, so the bytes of
    /// either message decode as the other.
    /// </summary>
    static void Write(JoinChannelResponse val, ProtoWriter dest) {
        var channelName = val.ChannelName;
        if (channelName != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(channelName, dest);
        }
    }

    /// <summary>
    /// The reader is shaped like the JoinChannelRequest reader: it assigns a non-null field 1 and
    /// skips every other field.
    /// </summary>
    static JoinChannelResponse Read(JoinChannelResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
                var channelName  = source.ReadString();
                if (channelName != null) obj.ChannelName = channelName;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
        return obj;
    }
}
