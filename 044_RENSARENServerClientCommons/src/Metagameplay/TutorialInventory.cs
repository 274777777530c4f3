/*
 * Holds the ulong item ids of a tutorial inventory and exposes them for JSON serialization through
 * a member map.
 */
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class TutorialInventory : ITutorialInventory, IJsonSerializableObject
    {
        public ulong[] Items { get; set; }

        public TutorialInventory()
        {
            // Starts empty rather than null so Items can be iterated before anything is assigned.
            Items = new ulong[0];
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Items is the only property mapped, so it alone is serialized.
            return new MemberMapBuilder<TutorialInventory>(this).Property("Items").Build();
        }
    }
}
