/*
 * Reward payload carrying one integer bonus-point value, which it exposes to the JsonFx-based
 * serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class MissionBonusPointsRewardData : IJsonSerializableObject
    {
        public int MissionBonusPointsValue { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Key and property name are the same plain string literal, so renaming the property
            // means updating both by hand; a new map is built on every call.
            return new Dictionary<string, SerializableMember>{
                {"MissionBonusPointsValue", new SerializableMember(this, "MissionBonusPointsValue")}
            };
        }

        #endregion
    }
}
