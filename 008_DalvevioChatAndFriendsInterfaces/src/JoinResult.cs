/*
 * Result of a join request, holding an Ok or Denied code.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    public enum JoinResultCode
    {
        Ok,
        Denied
    }
}

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class JoinResult
    {
        /// <summary>
        /// This is the only constructor, so every instance must be created with an explicit code.
        /// </summary>
        public JoinResult(JoinResultCode code)
        {
            Code = code;
        }

        public JoinResultCode Code { get; set; }
    }
}
