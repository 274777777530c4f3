/*
 * Holds a rarity's Id and DropChance and exposes both to JsonFx through a member map.
 */
using System.Collections.Generic;

using JsonFx.Json;

using Dalvevio.GameLogic.Framework;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class AetherShellRarity : IJsonSerializableObject, IIdentifiable
  {
    public ulong Id { get; set; }
    public float DropChance { get; set; }

    /// <summary>
    /// Each key repeats the property name given to SerializableMember, so renaming a property means
    /// changing both strings.
    /// </summary>
    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      return new Dictionary<string, SerializableMember>{
                {"DropChance", new SerializableMember(this, "DropChance")},
                {"Id", new SerializableMember(this, "Id")},
            };
    }
  }
}
