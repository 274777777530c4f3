/*
 * Reward payload naming one unique item by an unsigned 64-bit id, which is serialized through a
 * member map builder and is also the sole basis of equality and hashing.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class UniqueItemRewardData : IJsonSerializableObject
    {
        public ulong ItemId { get; set; }

        #region Implementation of IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // nameof ties the map entry to the property, so a rename is carried through by the
            // compiler rather than by a string literal.
            return new MemberMapBuilder<UniqueItemRewardData>(this)
                .Property(nameof(ItemId))

                .Build();
        }

        #endregion

        # region Overrides of Object

        /// <summary>
        /// Two instances are equal when both are this type and hold the same ItemId; null or any
        /// other type gives false.
        /// </summary>
        public override bool Equals(object obj) {
            var data = obj as UniqueItemRewardData;

            if (data == null)
                return false;

            return data.ItemId == ItemId;
        }

        public override int GetHashCode() {
            // Hashes only ItemId, matching Equals, so equal rewards collapse to one entry in hash
            // sets and dictionary keys.
            return ItemId.GetHashCode();
        }

        #endregion
    }
}
