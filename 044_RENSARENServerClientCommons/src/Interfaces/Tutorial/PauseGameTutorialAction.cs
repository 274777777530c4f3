/*
 * A tutorial step that pauses the game. It carries no data, so no members are registered before
 * Build.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class PauseGameTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<PauseGameTutorialAction>(this).Build();
    }
  }
}
