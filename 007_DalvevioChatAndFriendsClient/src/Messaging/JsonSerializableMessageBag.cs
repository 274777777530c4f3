/*
 * Container that makes a list of Message objects JSON-serializable through
 * IJsonSerializableObject. The constructor starts with an empty list, so Messages is non-null
 * unless someone sets it to null. The member map exposes a single entry, "Messages", bound to that
 * property.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace Dalvevio.ChatAndFriends.Client.Messaging
{
    public sealed class JsonSerializableMessageBag : IJsonSerializableObject
    {
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists",
            Justification = "JsonSerializableMessageBag isn't really exposed to user")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly",
            Justification = "JsonSerializableMessageBag isn't really exposed to user")]
        public List<Message> Messages { get; set; }

        public JsonSerializableMessageBag()
        {
            Messages = new List<Message>();
        }

        /// <summary>
        /// A new map is built on every call, read from the property at that moment.
        /// </summary>
        IDictionary<string, SerializableMember> IJsonSerializableObject.GetMemberMap()
        {
            return new MemberMapBuilder<JsonSerializableMessageBag>(this).
                List<Message>("Messages", s => s.Messages).
                Build();
        }
    }
}
