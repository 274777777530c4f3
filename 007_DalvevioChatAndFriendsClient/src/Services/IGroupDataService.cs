/*
 * Declares promise-based access to key-value data of a group with an integer id: reading all
 * entries, setting or deleting a key, broadcasting a string.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface IGroupDataService
    {
        IPromise<Dictionary<string, object>> Get(int groupId);

        IPromise<Nothing> Set(int groupId, string key, object value);

        IPromise<Nothing> Broadcast(int groupId, string data);

        IPromise<Nothing> Delete(int groupId, string key);
    }
}
