using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    /// <summary>
    /// What a player takes into a match: one core (the ship), the characters and the aether shell
    /// ids. Core is null while no ship is chosen.
    /// </summary>
    public class Loadout : IJsonSerializableObject
    {
        public Loadout()
        {
            Characters = new List<LoadoutAgent>();
            AetherShellIds = new List<ulong>();
        }

        public LoadoutAgent Core { get; set; }
        public List<LoadoutAgent> Characters { get; set; }
        public List<ulong> AetherShellIds { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<Loadout>(this)
                .Property("Core")
                .List<LoadoutAgent>("Characters", l => l.Characters)
                .List<ulong>("AetherShellIds", l => l.AetherShellIds)
                .Build();
        }
    }
}
