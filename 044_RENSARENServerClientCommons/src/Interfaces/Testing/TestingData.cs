/*
 * Carries a default scripted mission id for testing and exposes it to JSON serialization.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Testing
{
  public class TestingData : IJsonSerializableObject
  {
    public int DefaultScriptedMissionId { get; set; }

    /// <summary>
    /// Builds a fresh map on each call, keyed by the property name.
    /// </summary>
    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>()
      {
        {
          "DefaultScriptedMissionId",
          new SerializableMember(this, "DefaultScriptedMissionId")
        }
      };
    }
  }
}
