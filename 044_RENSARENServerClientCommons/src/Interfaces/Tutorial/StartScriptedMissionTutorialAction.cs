/*
 * A tutorial step that starts a scripted mission by its ulong id, serialized as one property.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class StartScriptedMissionTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public ulong ScriptedMissionId { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<StartScriptedMissionTutorialAction>(this).Property("ScriptedMissionId").Build();
    }
  }
}
