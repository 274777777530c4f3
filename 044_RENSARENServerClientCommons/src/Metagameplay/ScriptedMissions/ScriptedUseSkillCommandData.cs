using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions
{
	/// <summary>
	/// A scripted skill use: which skill the player must use, on which target entity, or for a
	/// skill aimed at a cell, on one of the allowed Positions; FailedFloatingText is shown when
	/// another choice is made.
	/// </summary>
	public class ScriptedUseSkillCommandData : IScriptedCommandData, IJsonSerializableObject
	{
		public string FailedFloatingText { get; set; }
		public ulong[] TriggerIDs { get; set; }
		public int TargetId { get; set; }
		public ulong SkillId { get; set; }
		public SerializeableIntVector2D[] Positions { get; set; }

		/// <summary>
		/// True when position is one of the Positions; without Positions no cell is allowed.
		/// </summary>
		public bool ContainsPosition(IntVector2D position)
		{
			if (Positions == null)
				return false;
			foreach (IntVector2D allowed in Positions.ToStruct())
			{
				if (allowed.Equals(position))
					return true;
			}
			return false;
		}

		public IDictionary<string, SerializableMember> GetMemberMap()
		{
			// The property names are strings and must match the property names exactly for JSON to
			// map them.
			return new MemberMapBuilder<ScriptedUseSkillCommandData>(this)
				.Property("FailedFloatingText")
				.Property("TriggerIDs")
				.Property("TargetId")
				.Property("SkillId")
				.Property("Positions")
				.Build();
		}
	}
}
