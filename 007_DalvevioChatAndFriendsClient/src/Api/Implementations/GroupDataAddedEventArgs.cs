/*
 * Event data for a key added to a group's shared data; Group fills Value with the deserialized
 * message value.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class GroupDataAddedEventArgs : EventArgs
    {
        public string Key { get; set; }
        public object Value { get; set; }

        public GroupDataAddedEventArgs([NotNull] string key, [NotNull] object value)
        {
            Key = key;
            Value = value;
        }
    }
}
