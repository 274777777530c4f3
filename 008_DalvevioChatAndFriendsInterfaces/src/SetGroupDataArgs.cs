/*
 * Request payload that sets a string value under a string key in one group's data.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class SetGroupDataArgs
    {
        public Int32 GroupId { get; set; }
        public String Key { get; set; }
        public String Value { get; set; }
    }
}
