/*
 * Serializable reward record with one experience point value, exposed to the serializer through a
 * single-entry member map bound to this instance.
 */
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
	public class ExperienceRewardData : IJsonSerializableObject
	{
        public int ExperiencePointsValue { get; set; }

		public IDictionary<string, SerializableMember> GetMemberMap()
		{
			return new Dictionary<string, SerializableMember>()
			{
                 {"ExperiencePointsValue", new SerializableMember(this, "ExperiencePointsValue")},
			};
		}
	}
}
