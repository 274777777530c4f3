/*
 * A tutorial step that sets an integer animation parameter, named by Parameter, to Value on the
 * character whose template id is given. All three properties are serialized.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class SetAnimationStateIntTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public ulong CharacterTemplateId { get; set; }

    public string Parameter { get; set; }

    public int Value { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<SetAnimationStateIntTutorialAction>(this).Property("CharacterTemplateId").Property("Parameter").Property("Value").Build();
    }
  }
}
