using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// A chat message players pick from a fixed list; it travels as its Index, and each client
    /// shows the Message and Icon stored under that index.
    /// </summary>
    public class PredefinedChatMessageData : IJsonSerializableObject
    {
        public int Index { get; set; }
        public string Message { get; set; }
        public string Icon { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<PredefinedChatMessageData>(this)
                .Property("Index")
                .Property("Message")
                .Property("Icon")
                .Build();
        }
    }
}
