using System;
using System.Collections.Generic;
using TeltaTro.Common.ServiceCommunication;
using System.CodeDom.Compiler;

namespace TeltaTro.ChatAndFriends.Client.DTOs
{
    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ConnectRequest : ISerializableMessage
    {
        private System.Guid mAccountSystemSession;

        public System.Guid AccountSystemSession
        {
            get { return mAccountSystemSession; }
            set { mAccountSystemSession = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class JoinChannelRequest : ISerializableMessage
    {
        private string mChannelName;

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class SendMessageToChannelRequest : ISerializableMessage
    {
        private string mChannelName;
        private string mTextMessage;
        private System.DateTime mSenderLocalTime;
        private System.DateTime mSenderUtcTime;

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }

        public string TextMessage
        {
            get { return mTextMessage; }
            set { mTextMessage = value; }
        }

        public System.DateTime SenderLocalTime
        {
            get { return mSenderLocalTime; }
            set { mSenderLocalTime = value; }
        }

        public System.DateTime SenderUtcTime
        {
            get { return mSenderUtcTime; }
            set { mSenderUtcTime = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class GetChannelParticipantsRequest : ISerializableMessage
    {
        private string mChannelName;

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DisconnectRequest : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class LeaveChannelRequest : ISerializableMessage
    {
        private string mChannelName;

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListFriendsRequest : ISerializableMessage
    {
        private System.Guid mAccountId;

        public System.Guid AccountId
        {
            get { return mAccountId; }
            set { mAccountId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class AddFriendRequest : ISerializableMessage
    {
        private System.Guid mFriendAccountId;

        public System.Guid FriendAccountId
        {
            get { return mFriendAccountId; }
            set { mFriendAccountId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class RemoveFriendRequest : ISerializableMessage
    {
        private System.Guid mFriendAccountId;

        public System.Guid FriendAccountId
        {
            get { return mFriendAccountId; }
            set { mFriendAccountId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class CreateGroupRequest : ISerializableMessage
    {
        private string mGroupName;
        private int mCapacity;
        private bool mIsPersistent;

        public string GroupName
        {
            get { return mGroupName; }
            set { mGroupName = value; }
        }

        public int Capacity
        {
            get { return mCapacity; }
            set { mCapacity = value; }
        }

        public bool IsPersistent
        {
            get { return mIsPersistent; }
            set { mIsPersistent = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class RemoveGroupMemberRequest : ISerializableMessage
    {
        private int mGroupId;
        private string mReason;
        private System.Guid mMemberId;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }

        public string Reason
        {
            get { return mReason; }
            set { mReason = value; }
        }

        public System.Guid MemberId
        {
            get { return mMemberId; }
            set { mMemberId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListGroupMembersRequest : ISerializableMessage
    {
        private int mGroupId;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class InviteToGroupRequest : ISerializableMessage
    {
        private int mGroupId;
        private System.Guid mInviteeId;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }

        public System.Guid InviteeId
        {
            get { return mInviteeId; }
            set { mInviteeId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class AcceptInvitationRequest : ISerializableMessage
    {
        private int mInvitationId;

        public int InvitationId
        {
            get { return mInvitationId; }
            set { mInvitationId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DeclineInvitationRequest : ISerializableMessage
    {
        private int mInvitationId;
        private string mReason;

        public int InvitationId
        {
            get { return mInvitationId; }
            set { mInvitationId = value; }
        }

        public string Reason
        {
            get { return mReason; }
            set { mReason = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListGroupsRequest : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class PushInvitationsRequest : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class GetGroupDataRequest : ISerializableMessage
    {
        private int mGroupId;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DeleteGroupDataRequest : ISerializableMessage
    {
        private int mGroupId;
        private string mDatakey;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }

        public string Datakey
        {
            get { return mDatakey; }
            set { mDatakey = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class BroadcastToGroupRequest : ISerializableMessage
    {
        private int mGroupId;
        private string mData;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }

        public string Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ConnectResponse : ISerializableMessage
    {
        private System.Guid mIdentityHash;

        public System.Guid IdentityHash
        {
            get { return mIdentityHash; }
            set { mIdentityHash = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class JoinChannelResponse : ISerializableMessage
    {
        private string mChannelName;

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class SendMessageToChannelResponse : ISerializableMessage
    {
        private bool mSuccess;

        public bool Success
        {
            get { return mSuccess; }
            set { mSuccess = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class GetChannelParticipantsResponse : ISerializableMessage
    {
        private List<User> mParticipants;

        public List<User> Participants
        {
            get { return mParticipants; }
            set { mParticipants = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DisconnectResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class LeaveChannelResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListFriendsResponse : ISerializableMessage
    {
        private List<User> mFriends;

        public List<User> Friends
        {
            get { return mFriends; }
            set { mFriends = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class AddFriendResponse : ISerializableMessage
    {
        private User mFriend;

        public User Friend
        {
            get { return mFriend; }
            set { mFriend = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class RemoveFriendResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class CreateGroupResponse : ISerializableMessage
    {
        private Group mGroupData;

        public Group GroupData
        {
            get { return mGroupData; }
            set { mGroupData = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class RemoveGroupMemberResponse : ISerializableMessage
    {
        private string mResultCode;

        public string ResultCode
        {
            get { return mResultCode; }
            set { mResultCode = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListGroupMembersResponse : ISerializableMessage
    {
        private List<User> mMembers;

        public List<User> Members
        {
            get { return mMembers; }
            set { mMembers = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class InviteToGroupResponse : ISerializableMessage
    {
        private string mResultCode;

        public string ResultCode
        {
            get { return mResultCode; }
            set { mResultCode = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class AcceptInvitationResponse : ISerializableMessage
    {
        private string mResultCode;
        private Group mGroupData;

        public string ResultCode
        {
            get { return mResultCode; }
            set { mResultCode = value; }
        }

        public Group GroupData
        {
            get { return mGroupData; }
            set { mGroupData = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DeclineInvitationResponse : ISerializableMessage
    {
        private string mResultCode;

        public string ResultCode
        {
            get { return mResultCode; }
            set { mResultCode = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class ListGroupsResponse : ISerializableMessage
    {
        private List<Group> mGroups;

        public List<Group> Groups
        {
            get { return mGroups; }
            set { mGroups = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class PushInvitationsResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class GetGroupDataResponse : ISerializableMessage
    {
        private List<GroupDataEntry> mGroupData;

        public List<GroupDataEntry> GroupData
        {
            get { return mGroupData; }
            set { mGroupData = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class SetGroupDataResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class DeleteGroupDataResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class BroadcastToGroupResponse : ISerializableMessage
    {
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class MessageEventParameters : ISerializableMessage
    {
        private string mType;
        private string mPayload;

        public string Type
        {
            get { return mType; }
            set { mType = value; }
        }

        public string Payload
        {
            get { return mPayload; }
            set { mPayload = value; }
        }
    }
}
