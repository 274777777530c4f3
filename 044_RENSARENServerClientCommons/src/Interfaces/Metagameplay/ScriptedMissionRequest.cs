/*
 * Extends a mission request with a scripted mission Id. It contributes that one member to
 * serialization through its base class's GetAdditionalMembers hook.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class ScriptedMissionRequest : MissionRequest
    {
        public int ScriptedMissionId { get; set; }

        protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetAdditionalMembers()
        {
            // Because this method is an iterator, the entry is created anew each time the sequence
            // is enumerated.
            yield return new KeyValuePair<string, SerializableMember>("ScriptedMissionId", new SerializableMember(this, "ScriptedMissionId"));
        }
    }
}
