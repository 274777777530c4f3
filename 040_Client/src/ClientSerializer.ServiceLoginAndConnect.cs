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
    /// Written as field 1 only when non-null. A reader that finds no field 1 leaves ErrorMessage as
    /// the constructor left it, so null and absent look the same after a round trip.
    /// </summary>
    static void Write(ServiceError val, ProtoWriter dest) {
        var item = val.ErrorMessage;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(item, dest);
        }
    }

    /// <summary>
    /// Merges into obj when one is passed in: fields missing from the stream keep their current
    /// values. With null, a new instance is created on the first field seen.
    /// </summary>
    static ServiceError Read(ServiceError obj, ProtoReader source) {
        int field;
        // ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item, so this
        // loop stops at the sub-message boundary that StartSubItem set.
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                // NoteObject registers the new instance with the reader before any field is read
                // into it. Each branch repeats this so the object exists no matter which field
                // comes first.
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
                var tmp  = source.ReadString();
                if (tmp != null) obj.ErrorMessage = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
                // Unknown field numbers are skipped rather than rejected, so messages carrying
                // extra fields still decode.
                source.SkipField();
            }
        // An empty message (no fields at all) still yields a default instance, so this method
        // never returns null.
        if (obj == null) ProtoReader.NoteObject(obj = new ServiceError(), source);
        return obj;
    }

    /// <summary>
    /// Field numbers 1 to 3 are the wire contract with the other end. Renumbering a field breaks
    /// decoding of existing peers.
    /// </summary>
    static void Write(ServiceResponse val, ProtoWriter dest) {
        var item = val.ErrorDescription;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(item, dest);
        }
        // OperationId is written even when it is zero, unlike the reference-typed fields, which
        // are omitted when null.
        int num = val.OperationId;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt32(num, dest);
        // The payload is nested as a length-prefixed sub-message. StartSubItem and EndSubItem must
        // stay paired around the inner Write, or the length prefix is wrong.
        var item0 = val.Payload;
        if (item0 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(item0, dest);
            Write(item0, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    static ServiceResponse Read(ServiceResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                var tmp  = source.ReadString();
                if (tmp != null) obj.ErrorDescription = tmp;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                int tmp0 = source.ReadInt32();
                obj.OperationId = tmp0;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                // The existing payload, if any, is passed in so the nested read merges into it
                // instead of replacing it.
                var obj2 = obj.Payload;
                var tmp2 = ProtoReader.StartSubItem(source);
                var obj1 = Read(obj2, source);
                ProtoReader.EndSubItem(tmp2, source);
                var tmp1 = obj1;
                // The nested Read never returns null, so after a field 3 Payload always holds a
                // value.
                if (tmp1 != null) obj.Payload = tmp1;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ServiceResponse(), source);
        return obj;
    }

    /// <summary>
    /// Only field 3 is used for this message. Fields 1 and 2 are not written here.
    /// </summary>
    static void Write(PhotonClientMessage val, ProtoWriter dest) {
        var item = val.Payload;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            var token = ProtoWriter.StartSubItem(item, dest);
            Write(item, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// Any field other than 3 is skipped, so the same bytes can carry ServiceResponse-style fields
    /// 1 and 2 without failing this read.
    /// </summary>
    static PhotonClientMessage Read(PhotonClientMessage obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
                var obj1 = obj.Payload;
                var tmp  = ProtoReader.StartSubItem(source);
                var obj0 = Read(obj1, source);
                ProtoReader.EndSubItem(tmp, source);
                var tmp0 = obj0;
                if (tmp0 != null) obj.Payload = tmp0;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new PhotonClientMessage(), source);
        return obj;
    }

    /// <summary>
    /// Field numbers start at 5 and must match the peer exactly. AppKey is always emitted, even
    /// when it is Guid.Empty.
    /// </summary>
    static void Write(LoginWithCredentialsRequest val, ProtoWriter dest) {
        var item = val.AppKey;
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        // protobuf-net writes a Guid as a small length-delimited sub-message, which is why the
        // header uses WireType.String rather than a fixed-width type.
        BclHelpers.WriteGuid(item, dest);
        var item0 = val.Email;
        if (item0 != null) {
            ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
            ProtoWriter.WriteString(item0, dest);
        }
        // A null Password is simply omitted, and the reader then leaves the property untouched.
        var item1 = val.Password;
        if (item1 != null) {
            ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
            ProtoWriter.WriteString(item1, dest);
        }
    }

    static LoginWithCredentialsRequest Read(LoginWithCredentialsRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 5) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                Guid tmp = BclHelpers.ReadGuid(source);
                obj.AppKey = tmp;
            } else if (field == 6) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                var tmp0 = source.ReadString();
                if (tmp0 != null) obj.Email = tmp0;
            } else if (field == 7) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                var tmp1 = source.ReadString();
                if (tmp1 != null) obj.Password = tmp1;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsRequest(), source);
        return obj;
    }

    /// <summary>
    /// SessionHash is the only field and is always written. An all-default Guid still produces a
    /// field on the wire.
    /// </summary>
    static void Write(LoginWithCredentialsResponse val, ProtoWriter dest) {
        var item = val.SessionHash;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(item, dest);
    }

    static LoginWithCredentialsResponse Read(LoginWithCredentialsResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
                Guid tmp = BclHelpers.ReadGuid(source);
                obj.SessionHash = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new LoginWithCredentialsResponse(), source);
        return obj;
    }

    /// <summary>
    /// AccountId and IsOnline are always written. FriendshipOrigin appears only when non-null.
    /// </summary>
    static void Write(User val, ProtoWriter dest) {
        var item = val.AccountId;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(item, dest);
        bool item0 = val.IsOnline;
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(item0, dest);
        var item1 = val.FriendshipOrigin;
        if (item1 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(item1, dest);
        }
    }

    static User Read(User obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                Guid tmp = BclHelpers.ReadGuid(source);
                obj.AccountId = tmp;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                bool tmp0 = source.ReadBoolean();
                obj.IsOnline = tmp0;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                var tmp1 = source.ReadString();
                if (tmp1 != null) obj.FriendshipOrigin = tmp1;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new User(), source);
        return obj;
    }

    /// <summary>
    /// Id, IsPersistent and Capacity are always written. The two names and the member list are
    /// optional.
    /// </summary>
    static void Write(Group val, ProtoWriter dest) {
        int item = val.Id;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(item, dest);
        var item0 = val.GroupName;
        if (item0 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(item0, dest);
        }
        var item1 = val.ChannelName;
        if (item1 != null) {
            ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
            ProtoWriter.WriteString(item1, dest);
        }
        bool item2 = val.IsPersistent;
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(item2, dest);
        int num = val.Capacity;
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
        ProtoWriter.WriteInt32(num, dest);
        // A null Members list writes nothing, and so does an empty one. The reader cannot tell
        // these apart: it leaves Members as it was.
        var item3 = val.Members;
        if (item3 != null) {
            var list = item3;
            // Each member is a separate field 6 entry with its own length prefix (not packed).
            // Three members produce three field 6 headers in a row.
            foreach (User current in list) {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                // The member is written through the ISerializableMessage overload, and the reader
                // casts it back to User. Both sides must agree on that path.
                var token = ProtoWriter.StartSubItem(current, dest);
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
                int tmp = source.ReadInt32();
                obj.Id = tmp;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                var tmp0 = source.ReadString();
                if (tmp0 != null) obj.GroupName = tmp0;
            } else if (field == 3) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                var tmp1 = source.ReadString();
                if (tmp1 != null) obj.ChannelName = tmp1;
            } else if (field == 4) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                bool tmp2 = source.ReadBoolean();
                obj.IsPersistent = tmp2;
            } else if (field == 5) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                int tmp3 = source.ReadInt32();
                obj.Capacity = tmp3;
            } else if (field == 6) {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                // Repeated field 6 appends to the existing list when there is one. Merging into a
                // Group that already has members therefore adds to them rather than replacing
                // them.
                var list = obj.Members;
                var tmp5 = list;
                if (list == null) list = new List<User>();
                // The current field number is kept so TryReadFieldHeader keeps consuming only
                // directly following field 6 entries. A later, non-adjacent field 6 re-enters this
                // branch and appends again.
                int tmp4 = source.FieldNumber;
                do {
                    var token = ProtoReader.StartSubItem(source);
                    // Reading with null always creates a fresh instance, so no null entry is added
                    // to the list.
                    var member = (User)Read((ISerializableMessage)null, source);
                    ProtoReader.EndSubItem(token, source);
                    list.Add(member);
                } while (source.TryReadFieldHeader(tmp4));
                // The property is assigned only when a new list was created here. An existing list
                // was changed in place and needs no reassignment.
                tmp5 = list == tmp5 ? null : list;
                if (tmp5 != null) obj.Members = tmp5;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new Group(), source);
        return obj;
    }

    /// <summary>
    /// Key and Value are each optional on the wire. A missing one keeps the target's current value
    /// when read.
    /// </summary>
    static void Write(GroupDataEntry val, ProtoWriter dest) {
        var item = val.Key;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(item, dest);
        }
        var item0 = val.Value;
        if (item0 != null) {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            ProtoWriter.WriteString(item0, dest);
        }
    }

    static GroupDataEntry Read(GroupDataEntry obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                var tmp  = source.ReadString();
                if (tmp != null) obj.Key = tmp;
            } else if (field == 2) {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                var tmp0 = source.ReadString();
                if (tmp0 != null) obj.Value = tmp0;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new GroupDataEntry(), source);
        return obj;
    }

    /// <summary>
    /// The session Guid is always sent as field 1, even when it is empty.
    /// </summary>
    static void Write(ConnectRequest val, ProtoWriter dest) {
        var item = val.AccountSystemSession;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(item, dest);
    }

    static ConnectRequest Read(ConnectRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
                Guid tmp = BclHelpers.ReadGuid(source);
                obj.AccountSystemSession = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ConnectRequest(), source);
        return obj;
    }

    /// <summary>
    /// Same layout as ConnectRequest: one Guid in field 1, always written.
    /// </summary>
    static void Write(ConnectResponse val, ProtoWriter dest) {
        var item = val.IdentityHash;
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        BclHelpers.WriteGuid(item, dest);
    }

    static ConnectResponse Read(ConnectResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
                Guid tmp = BclHelpers.ReadGuid(source);
                obj.IdentityHash = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new ConnectResponse(), source);
        return obj;
    }

    /// <summary>
    /// A null ChannelName produces an empty message. Reading that back yields a JoinChannelRequest
    /// with ChannelName unset.
    /// </summary>
    static void Write(JoinChannelRequest val, ProtoWriter dest) {
        var item = val.ChannelName;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(item, dest);
        }
    }

    static JoinChannelRequest Read(JoinChannelRequest obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
                var tmp  = source.ReadString();
                if (tmp != null) obj.ChannelName = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelRequest(), source);
        return obj;
    }

    /// <summary>
    /// Wire layout matches JoinChannelRequest, so either type can decode the other's bytes. Only
    /// the target type differs.
    /// </summary>
    static void Write(JoinChannelResponse val, ProtoWriter dest) {
        var item = val.ChannelName;
        if (item != null) {
            ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
            ProtoWriter.WriteString(item, dest);
        }
    }

    static JoinChannelResponse Read(JoinChannelResponse obj, ProtoReader source) {
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
            if (field == 1) {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
                var tmp  = source.ReadString();
                if (tmp != null) obj.ChannelName = tmp;
            } else {
                if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
                source.SkipField();
            }
        if (obj == null) ProtoReader.NoteObject(obj = new JoinChannelResponse(), source);
        return obj;
    }
}
