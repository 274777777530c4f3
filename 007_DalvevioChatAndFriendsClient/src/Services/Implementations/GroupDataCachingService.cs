/*
 * Caches one group's key/value data in front of IGroupDataService. AddOrUpdate and Delete call the
 * server first and change the cache only inside the promise callback. Get fetches from the server
 * only once and afterwards returns the cached dictionary directly. OnChange applies pushed changes
 * without any server call, deserializing pushed values from strings.
 */
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Api;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    internal sealed class GroupDataCachingService : IGroupDataCachingService
    {
        private readonly IGroupDataService mService;
        private readonly IGroupDescription mGroupDescription;
        private readonly IGroupDataSerializer mDataSerializer;
        private Dictionary<string, object> mCachedData;
        private bool mIsCached;

        public GroupDataCachingService(IGroupDataService service, IGroupDescription groupDescription, IGroupDataSerializer dataSerializer, Dictionary<string, object> cachedData)
        {
            mService = service;
            mGroupDescription = groupDescription;
            mDataSerializer = dataSerializer;
            mCachedData = cachedData;
        }

        public IPromise<Nothing> AddOrUpdate(string key, object value)
        {
            return mService.Set(mGroupDescription.Id, key, value).Then(p =>
            {
                // The raw object is stored, while OnChange stores a deserialized copy, so the
                // cached entry's type can differ depending on which path wrote it.
                mCachedData[key] = value;
            });
        }

        public IPromise<Nothing> Delete(string key)
        {
            return mService.Delete(mGroupDescription.Id, key).Then(p =>
            {
                mCachedData.Remove(key);
            });
        }

        public IPromise<Dictionary<string, object>> Get()
        {
            if (mIsCached)
            {
                // Returns an already-resolved promise holding the live dictionary, so later writes
                // and pushed changes show up in what callers received.
                return new Promise<Dictionary<string, object>>().Set(mCachedData);
            }
            return mService.Get(mGroupDescription.Id).Then(p =>
            {
                // This replaces the constructor-supplied dictionary, so entries written before the
                // first Get are discarded in favour of the server's copy.
                mCachedData = p.Value;
                mIsCached = true;
            });
        }

        public void OnChange(GroupDataChangedMessage message)
        {
            switch (message.Action)
            {
                case Interfaces.DTOs.GroupDataChangedAction.Deleted:
                    // Dictionary.Remove on a key that is absent does nothing. Actions other than
                    // the three handled here are ignored.
                    mCachedData.Remove(message.Key);
                    break;
                case Interfaces.DTOs.GroupDataChangedAction.Added:
                case Interfaces.DTOs.GroupDataChangedAction.Changed:
                    object data = mDataSerializer.DeserializeData(message.Value);
                    mCachedData[message.Key] = data;
                    break;
            }
        }
    }
}
