/*
 * A serializable list of owned item ids. The constructor starts the list empty, and GetMemberMap
 * exposes it as the single JSON member named Items. Because it is a List, nothing here stops an id
 * from appearing twice.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// The item ids an account owns, aether shells among them.
    /// </summary>
    public class Inventory : IJsonSerializableObject
    {
        public Inventory()
        {
            Items = new List<ulong>();
        }

        public List<ulong> Items { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<Inventory>(this)
                .List<ulong>("Items", i => i.Items)
                .Build();
        }
    }
}
