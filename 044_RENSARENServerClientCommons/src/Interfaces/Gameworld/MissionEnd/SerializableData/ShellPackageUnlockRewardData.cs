/*
 * Reward payload naming one unlocked package by a 64-bit id, which it exposes to the JsonFx-based
 * serializer through its member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class ShellPackageUnlockRewardData : IJsonSerializableObject
    {
        public long PackageId { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The key and the member name are literals tied to the property name; each call
            // returns a new map.
            return new Dictionary<string, SerializableMember>{
                {"PackageId", new SerializableMember(this, "PackageId")}
            };
        }

        #endregion
    }
}
