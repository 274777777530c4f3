/*
 * Request payload naming a group by id and the key of the data entry to delete.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class DeleteGroupDataArgs
    {
        public Int32 GroupId { get; set; }
        public String Key { get; set; }
    }
}
