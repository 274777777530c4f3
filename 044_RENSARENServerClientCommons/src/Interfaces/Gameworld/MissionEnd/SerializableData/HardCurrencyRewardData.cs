/*
 * Serializable reward record for a long hard currency value. Its member map is built with
 * MemberMapBuilder by naming the property, rather than from a literal dictionary.
 */
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
    public class HardCurrencyRewardData : IJsonSerializableObject
    {
		public long HardCurrencyValue { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap() 
        {
            var builder = new MemberMapBuilder<HardCurrencyRewardData>(this);
            builder.Property("HardCurrencyValue");
            return builder.Build();
        }
    }
}
