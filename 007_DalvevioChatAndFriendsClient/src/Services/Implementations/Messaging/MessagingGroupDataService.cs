/*
 * Reads, writes, deletes and broadcasts key-value data for a numbered group over the communication
 * channel. Values pass through the group data serializer in both directions: Set serializes one
 * value into a single entry, and Get rebuilds the reply's entries into a dictionary before
 * deserializing it whole. Each call goes through the shared promise error wrapper, which gets the
 * deferred call and, for Get, the converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ChatAndFriends.Client.Services;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Promises;
using TeltaTro.ChatAndFriends.Client;
using TeltaTro.ChatAndFriends.Client.DTOs;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations.Messaging
{
    [Draft]
    internal sealed class MessagingGroupDataService : IGroupDataService
    {
        private readonly IChatAndFriendsCommunication mCommunication;
        private readonly IPromiseErrorWrapper mPromiseErrorWrapper;
        /// <summary>
        /// Shared by Set and Get, so a value written by Set is read back through the same
        /// serializer's Deserialize.
        /// </summary>
        private readonly IGroupDataSerializer mGroupDataSerializer;

        public MessagingGroupDataService(IChatAndFriendsCommunication communication, IPromiseErrorWrapper promiseErrorWrapper, IGroupDataSerializer groupDataSerializer)
        {
            mCommunication = communication;
            mPromiseErrorWrapper = promiseErrorWrapper;
            mGroupDataSerializer = groupDataSerializer;
        }

        public IPromise<Dictionary<string, object>> Get(int groupId)
        {
            var request = new GetGroupDataRequest
                          {
                              GroupId = groupId,
                          };
            // TransformGroupDataResponse runs on the reply, so an empty GroupData gives an empty
            // dictionary to deserialize.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.GetGroupData(request), TransformGroupDataResponse);
        }

        private Dictionary<string, object> TransformGroupDataResponse(GetGroupDataResponse response)
        {
            // ToDictionary throws ArgumentException on a repeated key. Keys are compared
            // case-sensitively with invariant culture, so "Score" and "score" stay two entries.
            return mGroupDataSerializer.Deserialize(response.GroupData.ToDictionary(kvp => kvp.Key, kvp => kvp.Value, StringComparer.InvariantCulture));
        }

        public IPromise<Nothing> Set(int groupId, string key, object value)
        {
            // Serialize runs now, while the request is built, so a value the serializer rejects
            // fails here before any call is handed to the wrapper.
            var request = new SetGroupDataRequest
                          {
                              GroupId = groupId,
                              Data = new GroupDataEntry
                                     {
                                         Key = key,
                                         Value = mGroupDataSerializer.Serialize(value)
                                     }
                          };
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.SetGroupData(request));
        }

        public IPromise<Nothing> Delete(int groupId, string key)
        {
            var request = new DeleteGroupDataRequest
                          {
                              GroupId = groupId,
                              Datakey = key
                          };
            // Deletion is by key alone, sent as Datakey, and the reply carries no data.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.DeleteGroupData(request));
        }

        public IPromise<Nothing> Broadcast(int groupId, string data)
        {
            var request = new BroadcastToGroupRequest
                          {
                              GroupId = groupId,
                              Data = data
                          };
            // Broadcast data is sent as the raw string, without the serializer that Set uses.
            return mPromiseErrorWrapper.WrapSafe(() => mCommunication.BroadcastToGroup(request));
        }
    }
}
