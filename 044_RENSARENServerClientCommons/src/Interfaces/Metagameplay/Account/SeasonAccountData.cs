/*
 * Holds one account's results for a season: the season id, wins and league points. It exposes them
 * to JSON serialization through a member map and formats them readably for logs.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account
{
    public class SeasonAccountData : ISeasonAccountData, IJsonSerializableObject
    {
        public ulong SeasonId { get; set; }
        public int Wins { get; set; }
        public int LeaguePoints { get; set; }

        /// <summary>
        /// The strings name the serialized members, so they must stay in step with the property
        /// names. A property left off this list is not included in the serialized data.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<SeasonAccountData>(this)
                .Property("SeasonId")
                .Property("Wins")
                .Property("LeaguePoints")
                .Build();
        }

        /// <summary>
        /// Prints every serialized field, for example "SeasonId: 3, Wins: 12, LeaguePoints: 450".
        /// </summary>
        public override string ToString()
        {
            return string.Format("SeasonId: {0}, Wins: {1}, LeaguePoints: {2}", SeasonId, Wins, LeaguePoints);
        }
    }
}
