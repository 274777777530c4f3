/*
 * Carries a mission-wide setting, the extra starting aether the second player receives, and
 * exposes it to JSON serialization through a one-entry member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class StaticMissionData : IJsonSerializableObject
    {
        public int SecondPlayerStartingAetherBonus { get; set; }

        /// <summary>
        /// The key and the member name must both match the property name exactly.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new Dictionary<string, SerializableMember>
                   {
                       { "SecondPlayerStartingAetherBonus", new SerializableMember(this, "SecondPlayerStartingAetherBonus") }
                   };
        }
    }
}
