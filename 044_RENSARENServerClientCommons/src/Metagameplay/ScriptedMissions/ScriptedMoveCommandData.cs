/*
 * Holds a scripted move command's failure text, trigger IDs and target position, serialized
 * through a member map; equality and hashing use only the text and position, so commands differing
 * only in TriggerIDs compare equal.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Metagameplay.ScriptedMissions
{
	public class ScriptedMoveCommandData : IScriptedCommandData, IJsonSerializableObject
	{
		public string FailedFloatingText { get; set; }
		public ulong[] TriggerIDs { get; set; }
        public SerializeableIntVector2D TargetPosition { get; set; }

        public override bool Equals(object obj)
        {
            // Objects of any other type fall back to object's reference equality.
            if (!(obj is ScriptedMoveCommandData))
                return base.Equals(obj);

            var other = (ScriptedMoveCommandData) obj;
            return Equals(other.FailedFloatingText, FailedFloatingText)
                   && Equals(other.TargetPosition, TargetPosition);
        }

        public override int GetHashCode()
        {
            // A null text adds zero, and the hash uses exactly the fields Equals compares.
            return (FailedFloatingText != null ? FailedFloatingText.GetHashCode() : 0)
                   + TargetPosition.GetHashCode();
        }

        public IDictionary<string, SerializableMember> GetMemberMap()
		{
			// Serializes TriggerIDs too, although Equals ignores it.
			return new MemberMapBuilder<ScriptedMoveCommandData>(this)
				.Property("FailedFloatingText")
				.Property("TriggerIDs")
				.Property("TargetPosition")
				.Build();
		}
	}
}
