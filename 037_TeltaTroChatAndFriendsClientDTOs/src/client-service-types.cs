using System;
using System.Collections.Generic;
using TeltaTro.Common.ServiceCommunication;
using System.CodeDom.Compiler;

namespace TeltaTro.ChatAndFriends.Client.DTOs
{
    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class User : ISerializableMessage
    {
        private System.Guid mAccountId;
        private bool mIsOnline;
        private string mFriendshipOrigin;

        public System.Guid AccountId
        {
            get { return mAccountId; }
            set { mAccountId = value; }
        }

        public bool IsOnline
        {
            get { return mIsOnline; }
            set { mIsOnline = value; }
        }

        /// <summary>
        /// Null for users that are no friend, and then left off the wire.
        /// </summary>
        public string FriendshipOrigin
        {
            get { return mFriendshipOrigin; }
            set { mFriendshipOrigin = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class Group : ISerializableMessage
    {
        private int mId;
        private string mGroupName;
        private string mChannelName;
        private bool mIsPersistent;
        private int mCapacity;
        private List<User> mMembers = new List<User>();

        public int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        public string GroupName
        {
            get { return mGroupName; }
            set { mGroupName = value; }
        }

        public string ChannelName
        {
            get { return mChannelName; }
            set { mChannelName = value; }
        }

        public bool IsPersistent
        {
            get { return mIsPersistent; }
            set { mIsPersistent = value; }
        }

        public int Capacity
        {
            get { return mCapacity; }
            set { mCapacity = value; }
        }

        /// <summary>
        /// Starts empty, since an empty list and no list look the same on the wire.
        /// </summary>
        public List<User> Members
        {
            get { return mMembers; }
            set { mMembers = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class GroupDataEntry : ISerializableMessage
    {
        private string mKey;
        private string mValue;

        public string Key
        {
            get { return mKey; }
            set { mKey = value; }
        }

        public string Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
    }

    [GeneratedCode("TeltaTro.Generator", "1.0.0.0")]
    public sealed class SetGroupDataRequest : ISerializableMessage
    {
        private int mGroupId;
        private GroupDataEntry mData;

        public int GroupId
        {
            get { return mGroupId; }
            set { mGroupId = value; }
        }

        public GroupDataEntry Data
        {
            get { return mData; }
            set { mData = value; }
        }
    }
}
