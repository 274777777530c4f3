/*
 * Converts the group and invitation request and response messages to and from protobuf wire
 * format, with one static Read or Write per message type, inside a protobuf-net TypeModel. Each
 * Write emits fields in ascending field-number order. It always writes int and Guid fields, and
 * writes strings, nested messages and list entries only when they are non-null. Each Read loops
 * over field headers until the reader reports the end of the current message, creates the target
 * on first use, registers it with NoteObject, and skips field numbers it does not handle. Nested
 * Group and User messages sit between StartSubItem/EndSubItem token pairs and go through the
 * ISerializableMessage overloads, so every nested call must stay balanced to keep the stream
 * aligned.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TeltaTro.ChatAndFriends.Client.DTOs;
using TeltaTro.Common.ServiceCommunication;

    public sealed partial class ClientSerializer : TypeModel
    {
        // CreateGroupRequest
        private static CreateGroupRequest Read(CreateGroupRequest obj, ProtoReader reader)
        {
            // ReadFieldHeader returns the next field number, or 0 at the end of the current
            // message or sub-item, which ends the loop. obj may be an existing instance to fill
            // in, or null.
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    // The instance is created lazily on the first field seen, and NoteObject
                    // registers it with the reader as soon as it exists, before its fields are
                    // assigned.
                    if (obj == null) { obj = new CreateGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    string xGroupName = reader.ReadString();
                    // A null string leaves any GroupName already on obj in place instead of
                    // overwriting it with null.
                    if (xGroupName != null) { obj.GroupName = xGroupName; }
                    break;
                case 2:
                    if (obj == null) { obj = new CreateGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    // The value arrives as a varint. If the stream has no field 2, Capacity keeps
                    // what obj already held, which is 0 for a freshly created object.
                    Int32 xCapacity = reader.ReadInt32();
                    obj.Capacity = xCapacity;
                    break;
                case 3:
                    if (obj == null) { obj = new CreateGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    // A varint of 0 reads as false and any other value as true.
                    Boolean xIsPersistent = reader.ReadBoolean();
                    obj.IsPersistent = xIsPersistent;
                    break;
                default:
                    if (obj == null) { obj = new CreateGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    // Unknown field numbers, for example a field 4 from a sender with a wider
                    // message, are skipped according to their wire type so the remaining fields
                    // still parse.
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            // An empty message still yields a new, registered instance, so this method always
            // returns a non-null object.
            if (obj == null) { obj = new CreateGroupRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // CreateGroupResponse
        private static void Write(CreateGroupResponse obj, ProtoWriter writer)
        {
            // GroupData is written as length-delimited field 1 only when set. A null GroupData
            // encodes to zero bytes, and reading that back gives a response with GroupData unset.
            Group xGroupData = obj.GroupData;
            if (xGroupData != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                // The length prefix of a nested message is known only after its body is written,
                // so the token from StartSubItem must go to the matching EndSubItem before any
                // other field is written.
                SubItemToken xEmb = ProtoWriter.StartSubItem(xGroupData, writer);
                // The cast to ISerializableMessage routes the call to the general overload, which
                // writes the Group's own fields inside the sub-item.
                Write((ISerializableMessage)xGroupData, writer);
                ProtoWriter.EndSubItem(xEmb, writer);
            }
        }
        /// <summary>
        /// Only field 1 is handled. Any Group already on obj is handed to the nested Read as its
        /// target instead of a null.
        /// </summary>
        private static CreateGroupResponse Read(CreateGroupResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new CreateGroupResponse(); ProtoReader.NoteObject(obj, reader); }
                    Group xGroupDataResult = obj.GroupData;
                    // StartSubItem limits the reader to the nested message's length, so the nested
                    // Read's header loop stops at the Group's end and does not consume later
                    // fields of this response.
                    SubItemToken xTokenxGroupData = ProtoReader.StartSubItem(reader);
                    Group xGroupData = (Group)Read((ISerializableMessage)xGroupDataResult, reader);
                    ProtoReader.EndSubItem(xTokenxGroupData, reader);
                    // A null result from the nested Read leaves any existing GroupData untouched.
                    if (xGroupData != null) { obj.GroupData = xGroupData; }
                    break;
                default:
                    if (obj == null) { obj = new CreateGroupResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new CreateGroupResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // RemoveGroupMemberRequest
        private static void Write(RemoveGroupMemberRequest obj, ProtoWriter writer)
        {
            // GroupId is written even when 0, because an int has no null state. With Variant
            // encoding a negative id such as -1 takes ten bytes, because int32 values are
            // sign-extended to 64 bits on the wire.
            int xGroupId = obj.GroupId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(xGroupId, writer);
            // Reason is optional: a null Reason adds nothing, and Read then leaves Reason at its
            // default.
            String xReason = obj.Reason;
            if (xReason != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(xReason, writer);
            }
            Guid xMemberId = obj.MemberId;
            // The Guid uses the String wire type because BclHelpers encodes it as its own
            // length-delimited message, so the reading side must use BclHelpers.ReadGuid to match.
            ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
            BclHelpers.WriteGuid(xMemberId, writer);
        }
        /// <summary>
        /// Fields may arrive in any order. A stream holding field 3 and then field 1 sets MemberId
        /// and then GroupId, and Reason stays unset when field 2 is absent.
        /// </summary>
        private static RemoveGroupMemberRequest Read(RemoveGroupMemberRequest obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new RemoveGroupMemberRequest(); ProtoReader.NoteObject(obj, reader); }
                    Int32 xGroupId = reader.ReadInt32();
                    obj.GroupId = xGroupId;
                    break;
                case 2:
                    if (obj == null) { obj = new RemoveGroupMemberRequest(); ProtoReader.NoteObject(obj, reader); }
                    string xReason = reader.ReadString();
                    if (xReason != null) { obj.Reason = xReason; }
                    break;
                case 3:
                    if (obj == null) { obj = new RemoveGroupMemberRequest(); ProtoReader.NoteObject(obj, reader); }
                    // This reads the length-delimited Guid message that BclHelpers.WriteGuid
                    // produced, so the Guid field must keep the String wire type on the writing
                    // side.
                    Guid xMemberId = BclHelpers.ReadGuid(reader);
                    obj.MemberId = xMemberId;
                    break;
                default:
                    if (obj == null) { obj = new RemoveGroupMemberRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new RemoveGroupMemberRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // RemoveGroupMemberResponse
        private static void Write(RemoveGroupMemberResponse obj, ProtoWriter writer)
        {
            // The only field is ResultCode. A null ResultCode produces an empty message, which
            // Read turns into a response whose ResultCode is unset.
            string xResultCode = obj.ResultCode;
            if (xResultCode != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(xResultCode, writer);
            }
        }
        private static RemoveGroupMemberResponse Read(RemoveGroupMemberResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new RemoveGroupMemberResponse(); ProtoReader.NoteObject(obj, reader); }
                    // If field 1 repeats in the stream, the last non-null value wins.
                    string xResultCode = reader.ReadString();
                    if (xResultCode != null) { obj.ResultCode = xResultCode; }
                    break;
                default:
                    if (obj == null) { obj = new RemoveGroupMemberResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new RemoveGroupMemberResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // ListGroupMembersRequest
        private static void Write(ListGroupMembersRequest obj, ProtoWriter writer)
        {
            // The single field is always written. For GroupId 0 the output is two bytes: the
            // header (1 << 3) | 0 = 8, then a varint 0.
            int xGroupId = obj.GroupId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(xGroupId, writer);
        }
        private static ListGroupMembersRequest Read(ListGroupMembersRequest obj, ProtoReader reader)
        {
            // Any field number other than 1 is skipped, so only GroupId can be set from the
            // stream.
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new ListGroupMembersRequest(); ProtoReader.NoteObject(obj, reader); }
                    Int32 xGroupId = reader.ReadInt32();
                    obj.GroupId = xGroupId;
                    break;
                default:
                    if (obj == null) { obj = new ListGroupMembersRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new ListGroupMembersRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // ListGroupMembersResponse
        private static void Write(ListGroupMembersResponse obj, ProtoWriter writer)
        {
            // The repeated field is not packed: each User gets its own field-1 header and length
            // prefix, so three members give three consecutive field-1 entries. A null list and an
            // empty list both write nothing, so Read cannot tell them apart.
            List<User> xMembers = obj.Members;
            if (xMembers != null)
            {
                List<User> xMembersSeq = xMembers;
                foreach (User xMembersSeqLoopItem in xMembersSeq)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken xEmb = ProtoWriter.StartSubItem(xMembersSeqLoopItem, writer);
                    // Each element goes through the ISerializableMessage overload inside its own
                    // sub-item.
                    Write((ISerializableMessage)xMembersSeqLoopItem, writer);
                    ProtoWriter.EndSubItem(xEmb, writer);
                }
            }
        }
        /// <summary>
        /// Field 1 may appear many times. Each run of consecutive entries is read in one pass by
        /// the inner do-while.
        /// </summary>
        private static ListGroupMembersResponse Read(ListGroupMembersResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new ListGroupMembersResponse(); ProtoReader.NoteObject(obj, reader); }
                    // The list already on obj is remembered in xMembersSeq, so the code after the
                    // loop can tell whether a new list had to be created.
                    List<User> xMembersResult = obj.Members;
                    List<User> xMembersSeq = xMembersResult;
                    if (xMembersResult == null) { xMembersResult = new List<User>(); }
                    // reader.FieldNumber is the header that ReadFieldHeader just consumed, so the
                    // do-while reads that first element before asking for another header.
                    Int32 xMembersSeqFieldNumber = reader.FieldNumber;
                    do
                    {
                        List<User> xMembersSeqLoopResult = xMembersResult;
                        SubItemToken xTokenParamxMembersSeqLoopItem = ProtoReader.StartSubItem(reader);
                        // Each element gets a null target, so every entry becomes a new User
                        // instead of being merged into an existing one.
                        User xMembersSeqLoopItem = (User)Read((ISerializableMessage)null, reader);
                        ProtoReader.EndSubItem(xTokenParamxMembersSeqLoopItem, reader);
                        xMembersSeqLoopResult.Add(xMembersSeqLoopItem);
                    } while (reader.TryReadFieldHeader(xMembersSeqFieldNumber));
                    // If obj.Members already existed, the new elements were appended to it in
                    // place and no assignment is needed. If it was null, the new list differs from
                    // the remembered null and is assigned. Example: Members null with two entries
                    // gives a new list of 2. Members holding one item with two entries gives the
                    // same list, now holding 3.
                    xMembersSeq = xMembersSeq == xMembersResult ? null : xMembersResult;
                    if (xMembersSeq != null) { obj.Members = xMembersSeq; }
                    // A later, non-adjacent field-1 entry reaches this case again and appends to
                    // the now non-null Members list.
                    break;
                default:
                    if (obj == null) { obj = new ListGroupMembersResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new ListGroupMembersResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // InviteToGroupRequest
        private static void Write(InviteToGroupRequest obj, ProtoWriter writer)
        {
            // Both fields are always written: GroupId as a varint in field 1, and InviteeId as a
            // length-delimited Guid message in field 2. An unset InviteeId is still written as
            // Guid.Empty.
            int xGroupId = obj.GroupId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(xGroupId, writer);
            Guid xInviteeId = obj.InviteeId;
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            BclHelpers.WriteGuid(xInviteeId, writer);
        }
        /// <summary>
        /// A stream missing field 2 leaves InviteeId at its default, and one missing field 1 leaves
        /// GroupId at 0.
        /// </summary>
        private static InviteToGroupRequest Read(InviteToGroupRequest obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new InviteToGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    Int32 xGroupId = reader.ReadInt32();
                    obj.GroupId = xGroupId;
                    break;
                case 2:
                    if (obj == null) { obj = new InviteToGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    Guid xInviteeId = BclHelpers.ReadGuid(reader);
                    obj.InviteeId = xInviteeId;
                    break;
                default:
                    if (obj == null) { obj = new InviteToGroupRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new InviteToGroupRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // InviteToGroupResponse
        private static void Write(InviteToGroupResponse obj, ProtoWriter writer)
        {
            // Same pattern as the other result-code responses: ResultCode is written as field 1
            // only when non-null.
            string xResultCode = obj.ResultCode;
            if (xResultCode != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(xResultCode, writer);
            }
        }
        private static InviteToGroupResponse Read(InviteToGroupResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new InviteToGroupResponse(); ProtoReader.NoteObject(obj, reader); }
                    string xResultCode = reader.ReadString();
                    // The null check keeps an existing ResultCode when the reader returns no
                    // string.
                    if (xResultCode != null) { obj.ResultCode = xResultCode; }
                    break;
                default:
                    if (obj == null) { obj = new InviteToGroupResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new InviteToGroupResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // AcceptInvitationRequest
        private static void Write(AcceptInvitationRequest obj, ProtoWriter writer)
        {
            // InvitationId is always written as field 1, so even 0 costs two bytes on the wire.
            int xInvitationId = obj.InvitationId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(xInvitationId, writer);
        }
        private static AcceptInvitationRequest Read(AcceptInvitationRequest obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new AcceptInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
                    // A value written as a negative ten-byte varint is read back to the same
                    // Int32.
                    Int32 xInvitationId = reader.ReadInt32();
                    obj.InvitationId = xInvitationId;
                    break;
                default:
                    if (obj == null) { obj = new AcceptInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new AcceptInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // AcceptInvitationResponse
        private static void Write(AcceptInvitationResponse obj, ProtoWriter writer)
        {
            // Fields are written in order, first ResultCode and then GroupData, and each is left
            // out on its own when null. A response with only GroupData set therefore starts
            // directly with the field-2 header.
            string xResultCode = obj.ResultCode;
            if (xResultCode != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(xResultCode, writer);
            }
            Group xGroupData = obj.GroupData;
            if (xGroupData != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                SubItemToken xEmb = ProtoWriter.StartSubItem(xGroupData, writer);
                Write((ISerializableMessage)xGroupData, writer);
                ProtoWriter.EndSubItem(xEmb, writer);
            }
        }
        /// <summary>
        /// Handles the result code and an optional nested Group. The two fields may arrive in
        /// either order, and any field number above 2 is skipped.
        /// </summary>
        private static AcceptInvitationResponse Read(AcceptInvitationResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new AcceptInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
                    string xResultCode = reader.ReadString();
                    if (xResultCode != null) { obj.ResultCode = xResultCode; }
                    break;
                case 2:
                    if (obj == null) { obj = new AcceptInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
                    // As in the CreateGroupResponse reader, the Group already on obj is handed to
                    // the nested Read, and the sub-item bounds stop that read at the Group's
                    // length.
                    Group xGroupDataResult = obj.GroupData;
                    SubItemToken xTokenxGroupData = ProtoReader.StartSubItem(reader);
                    Group xGroupData = (Group)Read((ISerializableMessage)xGroupDataResult, reader);
                    ProtoReader.EndSubItem(xTokenxGroupData, reader);
                    if (xGroupData != null) { obj.GroupData = xGroupData; }
                    break;
                default:
                    if (obj == null) { obj = new AcceptInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new AcceptInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // DeclineInvitationRequest
        private static void Write(DeclineInvitationRequest obj, ProtoWriter writer)
        {
            // InvitationId is always written, and Reason only when non-null. Reversing this order
            // would still read correctly, because Read accepts fields in any order.
            int xInvitationId = obj.InvitationId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            ProtoWriter.WriteInt32(xInvitationId, writer);
            String xReason = obj.Reason;
            if (xReason != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                ProtoWriter.WriteString(xReason, writer);
            }
        }
        private static DeclineInvitationRequest Read(DeclineInvitationRequest obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new DeclineInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
                    Int32 xInvitationId = reader.ReadInt32();
                    obj.InvitationId = xInvitationId;
                    break;
                case 2:
                    if (obj == null) { obj = new DeclineInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
                    string xReason = reader.ReadString();
                    // A null Reason from the reader keeps whatever Reason obj already held.
                    if (xReason != null) { obj.Reason = xReason; }
                    break;
                default:
                    if (obj == null) { obj = new DeclineInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new DeclineInvitationRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // DeclineInvitationResponse
        private static void Write(DeclineInvitationResponse obj, ProtoWriter writer)
        {
            // Only ResultCode is written, and only when non-null, so an unset response encodes to
            // zero bytes.
            string xResultCode = obj.ResultCode;
            if (xResultCode != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(xResultCode, writer);
            }
        }
        /// <summary>
        /// Field 1 fills ResultCode, and any other field number is skipped.
        /// </summary>
        private static DeclineInvitationResponse Read(DeclineInvitationResponse obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                case 1:
                    if (obj == null) { obj = new DeclineInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
                    string xResultCode = reader.ReadString();
                    if (xResultCode != null) { obj.ResultCode = xResultCode; }
                    break;
                default:
                    if (obj == null) { obj = new DeclineInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new DeclineInvitationResponse(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // ListGroupsRequest
        private static void Write(ListGroupsRequest obj, ProtoWriter writer)
        {
        }
        /// <summary>
        /// ListGroupsRequest carries no fields. Its Write emits nothing, so the encoded message is
        /// empty and the loop here normally exits at once, leaving only the final creation. Any
        /// fields that do appear are skipped.
        /// </summary>
        private static ListGroupsRequest Read(ListGroupsRequest obj, ProtoReader reader)
        {
            int fieldNumber = reader.ReadFieldHeader();
            while (fieldNumber > 0)
            {
                switch (fieldNumber)
                {
                default:
                    if (obj == null) { obj = new ListGroupsRequest(); ProtoReader.NoteObject(obj, reader); }
                    reader.SkipField();
                    break;
                }
                fieldNumber = reader.ReadFieldHeader();
            }
            if (obj == null) { obj = new ListGroupsRequest(); ProtoReader.NoteObject(obj, reader); }
            return obj;
        }

        // ListGroupsResponse
        private static void Write(ListGroupsResponse obj, ProtoWriter writer)
        {
            // Each Group in the list is written as its own field-1 sub-message, in list order. A
            // null Groups list writes nothing, the same as an empty one.
            List<Group> xGroups = obj.Groups;
            if (xGroups != null)
            {
                List<Group> xGroupsSeq = xGroups;
                foreach (Group xGroupsSeqLoopItem in xGroupsSeq)
                {
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken xEmb = ProtoWriter.StartSubItem(xGroupsSeqLoopItem, writer);
                    Write((ISerializableMessage)xGroupsSeqLoopItem, writer);
                    ProtoWriter.EndSubItem(xEmb, writer);
                }
            }
        }
    }
