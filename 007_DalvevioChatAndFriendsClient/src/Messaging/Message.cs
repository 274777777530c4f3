/*
 * Abstract base for every message DTO; the protected constructor restricts creation to subclasses.
 */
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Client.Messaging
{
    [DataOnlyObject]
    public abstract class Message
    {
        protected Message()
        {
        }
    }
}
