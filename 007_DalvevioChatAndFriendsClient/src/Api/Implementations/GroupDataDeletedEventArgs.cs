/*
 * Event data for a key removed from a group's shared data; only the key is carried.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class GroupDataDeletedEventArgs : EventArgs
    {
        public string Key { get; set; }

        public GroupDataDeletedEventArgs([NotNull] string key)
        {
            Key = key;
        }
    }
}
