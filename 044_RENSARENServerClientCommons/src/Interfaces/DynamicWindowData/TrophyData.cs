/*
 * Holds the payload for a trophy window: an identifier and a callback value, both registered by
 * name for JSON serialization.
 */
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData
{
    public class TrophyData : IIdentifiable, IJsonSerializableObject
    {
        #region Properties

        public ulong Id { get; set; }

        /// <summary>
        /// Unlike the other window payloads, TriggerCallback here is a ulong rather than an int.
        /// </summary>
        public ulong TriggerCallback { get; set; }

        #endregion Properties

        #region IJsonSerializableObject

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<TrophyData>(this)
                    .Property("Id")
                    .Property("TriggerCallback")
                    .Build();
        }

        #endregion IJsonSerializableObject
    }
}
