/*
 * A tutorial step that opens the name-change dialog and serializes the ulong TriggerCallback it
 * carries.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class NameChangeDialogTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public ulong TriggerCallback { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<NameChangeDialogTutorialAction>(this).Property("TriggerCallback").Build();
    }
  }
}
