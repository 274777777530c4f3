/*
 * Reward payload carrying one integer aether shell amount, which it exposes to the JsonFx-based
 * serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class RandomAetherShellRewardData : IJsonSerializableObject
    {
        public int AetherShellAmount { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The key and the SerializableMember name are unchecked literals that must follow the
            // property name if it is renamed; each call builds a fresh map.
            return new Dictionary<string, SerializableMember>{
                {"AetherShellAmount", new SerializableMember(this, "AetherShellAmount")}
            };
        }

        #endregion
    }
}
