/*
 * Holds an ordered array of tutorial trigger ids and exposes it to JSON serialization.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
    public class TutorialOrdering : IJsonSerializableObject
    {
        /// <summary>
        /// Not initialized, so it is null on a new instance until it is set or deserialized.
        /// </summary>
        public ulong[] Triggers { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                   {
                       {
                           "Triggers",
                           new SerializableMember(this, "Triggers")
                       }
                   };
        }
    }
}
