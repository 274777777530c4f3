/*
 * A tutorial step that sets the audience's base excitement as a float and serializes that one
 * value.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class ExciteAudienceTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public float BaseExcitementLevel { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<ExciteAudienceTutorialAction>(this).Property("BaseExcitementLevel").Build();
    }
  }
}
