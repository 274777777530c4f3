using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// A league: its seasons, which must not overlap, and its tiers, whose point ranges must
    /// neither gap nor overlap.
    /// </summary>
    public class League : IJsonSerializableObject, IIdentifiable
    {
        public League()
        {
            Seasons = new List<LeagueSeason>();
            Tiers = new LeagueTiers();
        }

        public ulong Id { get; set; }
        public List<LeagueSeason> Seasons { get; set; }
        public LeagueTiers Tiers { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<League>(this)
                .Property("Id")
                .List<LeagueSeason>("Seasons", l => l.Seasons)
                .Property("Tiers")
                .Build();
        }
    }
}
