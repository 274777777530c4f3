using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// One entry of a season's map rotation: the map and how long it stays before the next one.
    /// </summary>
    public class LeagueMap : IJsonSerializableObject
    {
        public ulong MapId { get; set; }
        public TimeSpan Duration { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LeagueMap>(this)
                .Property("MapId")
                .Property("Duration")
                .Build();
        }
    }
}
