/*
 * Converts group data between JSON strings and objects, delegating the parsing and writing to
 * IJsonFxSerializer.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Serialization;
using System;

namespace Dalvevio.ChatAndFriends.Client.Services.Implementations
{
    internal sealed class GroupDataSerializer : IGroupDataSerializer
    {
        private readonly IJsonFxSerializer mSerializer;

        public GroupDataSerializer(IJsonFxSerializer serializer)
        {
            mSerializer = serializer;
        }

        public Dictionary<string, object> Deserialize(Dictionary<string, string> dictionary)
        {
            // Each value is parsed on its own into a new dictionary with ordinal key comparison,
            // so "Score" and "score" remain separate keys.
            return dictionary.ToDictionary(entry => entry.Key, entry => mSerializer.Deserialize<object>(entry.Value), StringComparer.Ordinal);
        }

        public string Serialize(object value)
        {
            return mSerializer.Serialize<object>(value);
        }

        public object DeserializeData(string data)
        {
            return mSerializer.Deserialize<object>(data);
        }
    }
}
