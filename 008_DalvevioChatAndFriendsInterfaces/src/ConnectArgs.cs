/*
 * Request payload for connecting, carrying a single Guid named SessionHash.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class ConnectArgs
    {
        public Guid SessionHash { get; set; }
    }
}
