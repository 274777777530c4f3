/*
 * A tutorial step that sets a named integer parameter of the intro state to Value. Both properties
 * are serialized.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class SetIntroStateIntTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public string Parameter { get; set; }

    public int Value { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<SetIntroStateIntTutorialAction>(this).Property("Parameter").Property("Value").Build();
    }
  }
}
