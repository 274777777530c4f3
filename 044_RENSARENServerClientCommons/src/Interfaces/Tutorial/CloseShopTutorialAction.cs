/*
 * A tutorial step that closes the shop. It carries no data, so its member map is built with no
 * members registered.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class CloseShopTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<CloseShopTutorialAction>(this).Build();
    }
  }
}
