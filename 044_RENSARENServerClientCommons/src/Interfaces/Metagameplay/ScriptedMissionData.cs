/*
 * Wraps a sequence of scripted mission definitions so it can be serialized as one object. Its
 * single member is listed in a hand-built dictionary.
 */
using System.Collections.Generic;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScriptedMissionData : IJsonSerializableObject
    {
        public IEnumerable<IScriptedMissionDefinition> ScriptedMissions { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // The map is built directly rather than with MemberMapBuilder. Both the key and the
            // name string repeat the property name, so a rename must change both.
            return new Dictionary<string, SerializableMember>
            {
                {"ScriptedMissions", new SerializableMember(this, "ScriptedMissions")}
            };
        }
    }
}
