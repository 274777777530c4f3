/*
 * Stores a list of Steam app ids as integers and exposes it to JSON serialization as a list
 * member.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
  public class SteamAppIdData : IJsonSerializableObject
  {
    public SteamAppIdData()
    {
      // A new instance starts with an empty list, never null.
      this.AppIds = new List<int>();
    }

    public IList<int> AppIds { get; set; }

    public IDictionary<string, SerializableMember> GetMemberMap()
    {
      // The lambda selects which list the builder serializes.
      return new MemberMapBuilder<SteamAppIdData>(this).List<int>("AppIds", c => c.AppIds).Build();
    }
  }
}
