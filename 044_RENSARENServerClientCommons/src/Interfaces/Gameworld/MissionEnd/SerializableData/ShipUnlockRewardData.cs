/*
 * Reward payload naming one unlocked ship by a 64-bit id, which it exposes to the JsonFx-based
 * serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class ShipUnlockRewardData : IJsonSerializableObject
    {
        public long ShipId { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The literal key and member name must match the ShipId property; each call returns a
            // new map.
            return new Dictionary<string, SerializableMember>{
                {"ShipId", new SerializableMember(this, "ShipId")}
            };
        }

        #endregion
    }
}
