using System;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// A season of a league: when it runs, its map rotation, the event its scores are recorded
    /// under, and its reward texts.
    /// </summary>
    public class LeagueSeason : IJsonSerializableObject, IIdentifiable
    {
        public LeagueSeason()
        {
            Maps = new List<LeagueMap>();
        }

        public ulong Id { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The rotation repeats from the first map once the last one has run.
        /// </summary>
        public List<LeagueMap> Maps { get; set; }

        public string StatisticsEventIdentifier { get; set; }
        public string RewardTitle1 { get; set; }
        public string RewardTitle2 { get; set; }
        public string RewardImage { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<LeagueSeason>(this)
                .Property("Id")
                .Property("Name")
                .Property("StartDate")
                .Property("EndDate")
                .List<LeagueMap>("Maps", s => s.Maps)
                .Property("StatisticsEventIdentifier")
                .Property("RewardTitle1")
                .Property("RewardTitle2")
                .Property("RewardImage")
                .Build();
        }
    }
}
