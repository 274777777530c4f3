/*
 * Serializable reward record for an aether shell amount and ID. GetMemberMap builds a fresh map on
 * each call, from each JSON key to a member bound to this instance by property name.
 */
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData
{
	public class AetherShellRewardData : IJsonSerializableObject
	{
        public int AetherShellAmount { get; set; }
        public ulong AetherShellId { get; set; }

		public IDictionary<string, SerializableMember> GetMemberMap()
		{
			return new Dictionary<string, SerializableMember>()
			{
                 {"AetherShellAmount", new SerializableMember(this, "AetherShellAmount")},
                 {"AetherShellId", new SerializableMember(this, "AetherShellId")},
			};
		}
	}
}
