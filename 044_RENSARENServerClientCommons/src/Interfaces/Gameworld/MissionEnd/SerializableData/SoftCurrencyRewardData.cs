/*
 * Reward payload carrying a 64-bit soft currency value, a badge flag and a float modifier, all
 * three exposed to the JsonFx-based serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class SoftCurrencyRewardData : IJsonSerializableObject
    {
        public long SoftCurrencyValue { get; set; }

        public bool UseBadges { get; set; }

        public float BadgeRewardModifier { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Every property appears here under its own name as a literal; a property added to the
            // class but left out of this map is not serialized.
            return new Dictionary<string, SerializableMember>{
                {"SoftCurrencyValue", new SerializableMember(this, "SoftCurrencyValue")},
                {"UseBadges", new SerializableMember(this, "UseBadges")},
                {"BadgeRewardModifier", new SerializableMember(this, "BadgeRewardModifier")}
            };
        }

        #endregion
    }
}
