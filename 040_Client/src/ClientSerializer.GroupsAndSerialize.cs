/*
 * Converts group-related chat messages to and from the protocol-buffer wire format, with one Write
 * and one Read overload for each message type. GetKeyImpl maps a runtime Type to an integer key
 * through knownTypes. Serialize switches on that key and casts the value to select the matching
 * Write overload, so the key numbers and the switch cases must stay aligned. Each Read walks field
 * headers until the reader reports none left. It creates the target object when the first field
 * arrives, or at the end if no field came, and skips field numbers it does not map. Nested
 * messages and list items are enclosed by StartSubItem/EndSubItem on both sides, and their
 * contents are passed to the ISerializableMessage overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ClientSerializer : TypeModel
{
    /// <summary>
    /// Builds or fills a ListGroupsResponse from the current message. Field 1 is the only mapped
    /// field: a repeated nested Group. Every other field number is skipped. When an existing obj is
    /// passed in, incoming data merges into it; when obj is null, a new object is returned even if
    /// the message has no fields.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse obj, ProtoReader reader){
        int fieldNumber;
        // ReadFieldHeader returns 0 once the current message or sub-item has no more bytes, which
        // ends the loop. Any positive value is a field number to dispatch on.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    // The object is created only when the first field arrives. It is registered
                    // with the reader through NoteObject before any value is stored in it.
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    // SkipField consumes the whole unmapped field according to its wire type, so
                    // the next ReadFieldHeader starts on a real header rather than inside a value.
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    // _allValues is the list that receives items, and list remembers what the
                    // property held on entry. If Groups is already set, new items are appended to
                    // that same instance instead of replacing it.
                    List<global::TeltaTro.ChatAndFriends.Client.DTOs.Group> _allValues = obj.Groups;
                    List<global::TeltaTro.ChatAndFriends.Client.DTOs.Group> list = _allValues;
                    if (_allValues == null){
                        _allValues = new List<global::TeltaTro.ChatAndFriends.Client.DTOs.Group>();
                    };
                    {
                        // The field number that brought control into case 1 is kept, so the loop
                        // below continues only while the next header carries that same number.
                        int itemFieldNumber = reader.FieldNumber;
                        // Consecutive field-1 records are read in one pass. TryReadFieldHeader
                        // consumes the next header only when its number equals itemFieldNumber.
                        // Field-1 records that come after some other field re-enter case 1 and
                        // append to the same list.
                        do {
                            // Each Group is a length-prefixed nested message. StartSubItem limits
                            // the reader to its bytes so the nested read stops at its end, and
                            // EndSubItem must follow to restore the outer limit before the next
                            // header is read.
                            SubItemToken _sit = ProtoReader.StartSubItem(reader);
                            // The nested read starts from null, so each record produces a fresh
                            // Group instead of merging into the previous one. The result is cast
                            // to Group, and any other type here would throw InvalidCastException.
                            global::TeltaTro.ChatAndFriends.Client.DTOs.Group group = (global::TeltaTro.ChatAndFriends.Client.DTOs.Group)Read((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)null, reader);
                            ProtoReader.EndSubItem(_sit, reader);
                            _allValues.Add(group);
                        } while (reader.TryReadFieldHeader(itemFieldNumber));
                    };
                    // Worked case: Groups was null, so list is null and _allValues is a new list
                    // holding, say, 3 Groups; the two differ, list becomes the new list, and it is
                    // stored. If Groups already held 2 Groups, both names refer to one instance
                    // that now holds 5, list becomes null, and no assignment is needed.
                    list = (list == _allValues) ? null : _allValues;
                    if (list != null){
                        obj.Groups = list;
                    }
                    break;
                }
            }
        };
        // This runs only when obj came in null and the message had no fields at all, for example a
        // zero-length body. The caller still receives a non-null ListGroupsResponse with default
        // values.
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// PushInvitationsRequest writes nothing, so its encoded body is empty and a reader sees no
    /// field headers.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest obj, ProtoWriter writer){
    }
    /// <summary>
    /// Every incoming field is skipped whatever its number, because this reader maps no field to a
    /// property. Its only effect is to make sure an object exists to return.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest Read(global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if(obj == null){
                global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest();
                ProtoReader.NoteObject(newObj, reader);
                obj = newObj;
            }
            reader.SkipField();
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// Same empty encoding as PushInvitationsRequest. The two types are told apart only by which
    /// overload and which switch key select them.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse obj, ProtoWriter writer){
    }
    /// <summary>
    /// Works like the PushInvitationsRequest reader: fields are consumed and discarded, and a new
    /// object is supplied when obj is null.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if(obj == null){
                global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse();
                ProtoReader.NoteObject(newObj, reader);
                obj = newObj;
            }
            reader.SkipField();
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// GroupId is written on every call as a field-1 varint, so an id of 0 still produces a header
    /// byte and a one-byte value rather than being left out.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest obj, ProtoWriter writer){
        int writeValue = obj.GroupId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(writeValue, writer);
    }
    /// <summary>
    /// Field 1 sets GroupId. If it appears more than once, each later record overwrites the earlier
    /// one, so the last value in the stream wins. Without field 1, GroupId keeps whatever the
    /// object already held.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest Read(global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    int readValue = reader.ReadInt32();
                    obj.GroupId = readValue;
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// Each GroupDataEntry becomes its own field-1 length-delimited record. A null list and an
    /// empty list both write nothing, so after a round trip the reader cannot tell them apart.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse obj, ProtoWriter writer){
        List<global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry> groupData = obj.GroupData;
        {
            if(groupData != null){
                // The list is walked with its own enumerator, so adding or removing entries during
                // the write makes MoveNext throw InvalidOperationException.
                using(List<global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry>.Enumerator enumerator = groupData.GetEnumerator()) {
                    while(enumerator.MoveNext()) {
                        global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry entry = enumerator.Current;
                        // WireType.String here marks a length-delimited body, which is the wire
                        // type nested messages use, not only text.
                        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                        // StartSubItem opens the length-delimited body and EndSubItem closes it,
                        // so the two calls must stay paired around the nested Write. An exception
                        // between them leaves the writer mid-item.
                        SubItemToken _sit = ProtoWriter.StartSubItem(entry, writer);
                        Write((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)entry, writer);
                        ProtoWriter.EndSubItem(_sit, writer);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Decodes the repeated field-1 entries with the same append-or-create list handling as the
    /// ListGroupsResponse reader. An existing GroupData list is extended in place.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    List<global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry> _allValues = obj.GroupData;
                    List<global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry> list = _allValues;
                    if (_allValues == null){
                        _allValues = new List<global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry>();
                    };
                    {
                        // Captured from the header that entered case 1. The do-while keeps pulling
                        // entries only while the following header repeats this number; any other
                        // number goes back through the outer switch.
                        int itemFieldNumber = reader.FieldNumber;
                        do {
                            SubItemToken _sit = ProtoReader.StartSubItem(reader);
                            global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry entry = (global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry)Read((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)null, reader);
                            ProtoReader.EndSubItem(_sit, reader);
                            _allValues.Add(entry);
                        } while (reader.TryReadFieldHeader(itemFieldNumber));
                    };
                    // Only a newly created list is assigned back, because an existing one already
                    // holds the appended entries. With no field-1 records the case is never
                    // entered, so GroupData stays null instead of becoming an empty list.
                    list = (list == _allValues) ? null : _allValues;
                    if (list != null){
                        obj.GroupData = list;
                    }
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// GroupId always goes out as field 1. Data follows as a length-delimited field 2 only when it
    /// is present.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest obj, ProtoWriter writer){
        int writeValue = obj.GroupId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(writeValue, writer);
        global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry data = obj.Data;
        // The early return skips only field 2, because nothing is written after it. A field added
        // after Data would be lost whenever Data is null unless this return is restructured.
        if(data == null){
            return;
        }
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        SubItemToken _sit = ProtoWriter.StartSubItem(data, writer);
        Write((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)data, writer);
        ProtoWriter.EndSubItem(_sit, writer);
    }
    /// <summary>
    /// Reads GroupId from field 1 and a nested GroupDataEntry from field 2, and skips other
    /// numbers. Fields may arrive in any order because each header is dispatched on its own.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest Read(global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    int readValue = reader.ReadInt32();
                    obj.GroupId = readValue;
                    break;
                }
                case 2: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    // The current Data is passed to the nested read as its starting object. On a
                    // freshly created request oldVal is null, so the nested read begins from
                    // nothing.
                    global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry oldVal = obj.Data;
                    SubItemToken _sit = ProtoReader.StartSubItem(reader);
                    global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry newVal = (global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry)Read((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)oldVal, reader);
                    ProtoReader.EndSubItem(_sit, reader);
                    // Only a non-null result replaces Data, so a read that yields null leaves the
                    // previous entry in place rather than clearing it.
                    if(newVal != null){
                        obj.Data = newVal;
                    }
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// SetGroupDataResponse carries no fields, so this writes an empty body.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse obj, ProtoWriter writer){
    }
    /// <summary>
    /// Consumes and discards every field and returns obj, or a new object when obj is null.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if(obj == null){
                global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse();
                ProtoReader.NoteObject(newObj, reader);
                obj = newObj;
            }
            reader.SkipField();
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// GroupId is written as a field-1 varint on every call. Datakey is written as a
    /// length-delimited UTF-8 string in field 2 only when it is not null.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest obj, ProtoWriter writer){
        int groupId = obj.GroupId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(groupId, writer);
        string datakey = obj.Datakey;
        if(datakey == null){
            return;
        }
        // An empty Datakey is still written, as a header followed by length zero, so after a round
        // trip it reads back as an empty string while a null Datakey stays unset.
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        ProtoWriter.WriteString(datakey, writer);
    }
    /// <summary>
    /// Decodes GroupId from field 1 and Datakey from field 2, and skips other numbers. A repeated
    /// field 2 overwrites Datakey, so the last string in the stream wins.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest Read(global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    int readValue = reader.ReadInt32();
                    obj.GroupId = readValue;
                    break;
                }
                case 2: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    string newVal = reader.ReadString();
                    if(newVal != null){
                        obj.Datakey = newVal;
                    }
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// DeleteGroupDataResponse has no fields to write.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse obj, ProtoWriter writer){
    }
    /// <summary>
    /// Consumes and discards every field. A caller always gets a non-null DeleteGroupDataResponse
    /// back, even from an empty body.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if(obj == null){
                global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse();
                ProtoReader.NoteObject(newObj, reader);
                obj = newObj;
            }
            reader.SkipField();
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// Same layout as DeleteGroupDataRequest: GroupId always goes in field 1, and the Data string
    /// goes in field 2 only when it is not null. For GroupId 5 and Data "hi" the bytes are 08 05 12
    /// 02 68 69: tag 1 varint, value 5, tag 2 length-delimited, length 2, then the two characters.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest obj, ProtoWriter writer){
        int groupId = obj.GroupId;
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        ProtoWriter.WriteInt32(groupId, writer);
        string data = obj.Data;
        if(data == null){
            return;
        }
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        ProtoWriter.WriteString(data, writer);
    }
    /// <summary>
    /// Reads GroupId from field 1 and the Data string from field 2. A message with only field 1
    /// leaves Data as the object already held it.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest Read(global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    int readValue = reader.ReadInt32();
                    obj.GroupId = readValue;
                    break;
                }
                case 2: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    string newVal = reader.ReadString();
                    if(newVal != null){
                        obj.Data = newVal;
                    }
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// BroadcastToGroupResponse writes no fields.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse obj, ProtoWriter writer){
    }
    /// <summary>
    /// Consumes and discards every field, creating the response object when obj is null.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse Read(global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            if(obj == null){
                global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse();
                ProtoReader.NoteObject(newObj, reader);
                obj = newObj;
            }
            reader.SkipField();
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// Unlike the request writers above, neither field is written unconditionally. Type goes to
    /// field 1 and Payload to field 2, each only when it is not null, so an object with both null
    /// encodes to zero bytes.
    /// </summary>
    private static void Write(global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters obj, ProtoWriter writer){
        string type = obj.Type;
        if(type != null){
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(type, writer);
        };
        string payload = obj.Payload;
        if(payload != null){
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(payload, writer);
        };
    }
    /// <summary>
    /// Reads Type from field 1 and Payload from field 2. A zero-byte body returns a new object with
    /// both still null, which matches what the writer produced for that case.
    /// </summary>
    private static global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters Read(global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters obj, ProtoReader reader){
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) {
            switch(fieldNumber){
                default: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    reader.SkipField();
                    break;
                }
                case 1: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    string newVal = reader.ReadString();
                    if(newVal != null){
                        obj.Type = newVal;
                    }
                    break;
                }
                case 2: {
                    if(obj == null){
                        global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters();
                        ProtoReader.NoteObject(newObj, reader);
                        obj = newObj;
                    }
                    string newVal = reader.ReadString();
                    if(newVal != null){
                        obj.Payload = newVal;
                    }
                    break;
                }
            }
        };
        if(obj == null){
            global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters newObj = new global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters();
            ProtoReader.NoteObject(newObj, reader);
            obj = newObj;
        }
        return obj;
    }
    /// <summary>
    /// Looks up the runtime type in knownTypes and returns its key, or -1 when the type is not
    /// registered there. The returned key is the value Serialize switches on, so both must number
    /// the types the same way.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        int key;
        if (knownTypes.TryGetValue(type, out key)) {
            return key;
        }
        return -1;
    }
    /// <summary>
    /// Chooses the Write overload for one message type by key. The cast selects the overload at
    /// compile time and throws InvalidCastException if value is not of that type. A key with no
    /// case, including -1, matches no case and writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key)
        {
            // Keys run from 0 to 51 in a single sequence. Inserting a type in the middle shifts
            // every later key, so knownTypes and this switch have to change together.
            case 0:
                Write((global::TeltaTro.Common.ServiceError)value, dest);
                break;
            case 1:
                Write((global::TeltaTro.Common.ServiceCommunication.ServiceResponse)value, dest);
                break;
            case 2:
                Write((global::TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsRequest)value, dest);
                break;
            case 3:
                Write((global::TeltaTro.AccountSystem.Client.DTOs.LoginWithCredentialsResponse)value, dest);
                break;
            case 4:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.User)value, dest);
                break;
            case 5:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.Group)value, dest);
                break;
            case 6:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.GroupDataEntry)value, dest);
                break;
            case 7:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ConnectRequest)value, dest);
                break;
            case 8:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ConnectResponse)value, dest);
                break;
            case 9:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelRequest)value, dest);
                break;
            case 10:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.JoinChannelResponse)value, dest);
                break;
            case 11:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelRequest)value, dest);
                break;
            case 12:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.SendMessageToChannelResponse)value, dest);
                break;
            case 13:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsRequest)value, dest);
                break;
            case 14:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.GetChannelParticipantsResponse)value, dest);
                break;
            case 15:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DisconnectRequest)value, dest);
                break;
            case 16:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DisconnectResponse)value, dest);
                break;
            case 17:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelRequest)value, dest);
                break;
            case 18:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.LeaveChannelResponse)value, dest);
                break;
            case 19:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsRequest)value, dest);
                break;
            case 20:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListFriendsResponse)value, dest);
                break;
            case 21:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.AddFriendRequest)value, dest);
                break;
            case 22:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.AddFriendResponse)value, dest);
                break;
            case 23:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendRequest)value, dest);
                break;
            case 24:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.RemoveFriendResponse)value, dest);
                break;
            case 25:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupRequest)value, dest);
                break;
            case 26:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.CreateGroupResponse)value, dest);
                break;
            case 27:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberRequest)value, dest);
                break;
            case 28:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.RemoveGroupMemberResponse)value, dest);
                break;
            case 29:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersRequest)value, dest);
                break;
            case 30:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupMembersResponse)value, dest);
                break;
            case 31:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupRequest)value, dest);
                break;
            case 32:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.InviteToGroupResponse)value, dest);
                break;
            case 33:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationRequest)value, dest);
                break;
            case 34:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.AcceptInvitationResponse)value, dest);
                break;
            case 35:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationRequest)value, dest);
                break;
            case 36:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DeclineInvitationResponse)value, dest);
                break;
            case 37:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsRequest)value, dest);
                break;
            case 38:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.ListGroupsResponse)value, dest);
                break;
            case 39:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsRequest)value, dest);
                break;
            case 40:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.PushInvitationsResponse)value, dest);
                break;
            case 41:
                // Keys 41 to 48 cover the group-data and broadcast messages encoded above, each
                // request followed by its response.
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataRequest)value, dest);
                break;
            case 42:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.GetGroupDataResponse)value, dest);
                break;
            case 43:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataRequest)value, dest);
                break;
            case 44:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.SetGroupDataResponse)value, dest);
                break;
            case 45:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataRequest)value, dest);
                break;
            case 46:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.DeleteGroupDataResponse)value, dest);
                break;
            case 47:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupRequest)value, dest);
                break;
            case 48:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.BroadcastToGroupResponse)value, dest);
                break;

            case 49:
                Write((global::TeltaTro.ChatAndFriends.Client.DTOs.MessageEventParameters)value, dest);
                break;
            case 50:
                // Case 50 casts to the ISerializableMessage interface, the same overload the
                // nested Write calls above use for GroupDataEntry values.
                Write((global::TeltaTro.Common.ServiceCommunication.ISerializableMessage)value, dest);
                break;
            case 51:
                Write((global::TeltaTro.Common.ServiceCommunication.PhotonClientMessage)value, dest);
                break;
        }
    }
}
