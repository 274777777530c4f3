/*
 * Event data for a changed key in a group's shared data. Unlike the added case, Value is declared
 * as possibly null.
 */
using System;

using Dalvevio.Core.Compatibility.Annotations;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;

namespace Dalvevio.ChatAndFriends.Client.Api.Implementations
{
    [DataOnlyObject]
    public sealed class GroupDataChangedEventArgs : EventArgs
    {
        public string Key { get; set; }
        public object Value { get; set; }

        public GroupDataChangedEventArgs([NotNull] string key, [CanBeNull] object value)
        {
            Key = key;
            Value = value;
        }
    }
}
