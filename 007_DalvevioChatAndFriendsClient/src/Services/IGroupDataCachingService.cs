/*
 * Declares a cache of group key-value data with asynchronous add-or-update, delete and
 * whole-dictionary read, plus a hook for group-data-changed messages.
 */
using System.Collections.Generic;
using Dalvevio.ChatAndFriends.Client.Messaging.DTOs;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.ChatAndFriends.Client.Services
{
    internal interface IGroupDataCachingService
    {
        IPromise<Nothing> AddOrUpdate(string key, object value);

        IPromise<Nothing> Delete(string key);

        IPromise<Dictionary<string, object>> Get();

        void OnChange(GroupDataChangedMessage message);
    }
}
