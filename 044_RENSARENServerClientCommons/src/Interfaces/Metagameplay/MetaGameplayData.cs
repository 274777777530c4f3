using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// What the metagameplay service sends about an account when the metagameplay starts: its
    /// account data, inventory and loadout, and the seeds its aether shell drops follow.
    /// </summary>
    public class MetaGameplayData : IJsonSerializableObject
    {
        /// <summary>
        /// The four seed words in a form the metagameplay service can serialise; see
        /// MetagameplayDataExtensions for the conversion.
        /// </summary>
        public class SeedPackage : IJsonSerializableObject
        {
            public uint Seed0 { get; set; }
            public uint Seed1 { get; set; }
            public uint Seed2 { get; set; }
            public uint Seed3 { get; set; }

            public IDictionary<string, SerializableMember> GetMemberMap()
            {
                return new Dictionary<string, SerializableMember>
                    {
                        {"Seed0", new SerializableMember(this, "Seed0")},
                        {"Seed1", new SerializableMember(this, "Seed1")},
                        {"Seed2", new SerializableMember(this, "Seed2")},
                        {"Seed3", new SerializableMember(this, "Seed3")},
                    };
            }
        }

        public AccountMetagameplayData AccountMetaGameplay { get; set; }
        public Inventory Inventory { get; set; }
        public Loadout Loadout { get; set; }
        public SeedPackage Seed { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<MetaGameplayData>(this)
                .Property("AccountMetaGameplay")
                .Property("Inventory")
                .Property("Loadout")
                .Property("Seed")
                .Build();
        }
    }
}
