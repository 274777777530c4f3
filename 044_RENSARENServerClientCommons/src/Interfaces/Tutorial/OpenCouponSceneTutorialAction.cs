/*
 * A tutorial step that opens the coupon scene and serializes the ulong trigger id it carries.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Tutorial
{
  public class OpenCouponSceneTutorialAction : ITutorialAction, IJsonSerializableObject
  {
    public ulong TriggerId { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new MemberMapBuilder<OpenCouponSceneTutorialAction>(this).Property("TriggerId").Build();
    }
  }
}
