/*
 * Reply to a connect request, giving an account Guid and a creation timestamp.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class ConnectResponse
    {
        public DateTime CreatedAt { get; set; }
        public Guid AccountId { get; set; }
    }
}
