using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions
{
	/// <summary>
	/// A scripted spawn: which character template the player must spawn, and the one cell it may be
	/// spawned on; FailedFloatingText is shown when another cell is chosen.
	/// </summary>
	public class ScriptedSpawnCommandData : IScriptedCommandData, IJsonSerializableObject
	{
		public string FailedFloatingText { get; set; }
		public ulong[] TriggerIDs { get; set; }
		public int AgentTemplateId { get; set; }
		public SerializeableIntVector2D RestrictedSpawnCell { get; set; }

		public IDictionary<string, SerializableMember> GetMemberMap()
		{
			// The property names are strings and must match the property names exactly for JSON to
			// map them.
			return new MemberMapBuilder<ScriptedSpawnCommandData>(this)
				.Property("FailedFloatingText")
				.Property("TriggerIDs")
				.Property("AgentTemplateId")
				.Property("RestrictedSpawnCell")
				.Build();
		}
	}
}
