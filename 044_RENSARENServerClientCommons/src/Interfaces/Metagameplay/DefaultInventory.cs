/*
 * Describes a starting inventory as arrays of aether shell items and item ids, exposed to JsonFx
 * by property name.
 */
using System.Collections.Generic;

using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class DefaultInventory : IJsonSerializableObject
  {
    public AetherShellInventoryItem[] AetherShells { get; set; }
    public ulong[] Items { get; set; }

    /// <summary>
    /// Keys must match the property names passed to SerializableMember.
    /// </summary>
    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>
           {
               {"AetherShells", new SerializableMember(this, "AetherShells")},
               {"Items", new SerializableMember(this, "Items")},
           };
    }
  }
}
