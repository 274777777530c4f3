using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues
{
    /// <summary>
    /// One tier of a league: the league points it covers, the Elo score that places a new player
    /// in it, how points change inside it, and how it is shown.
    /// </summary>
    public class LeagueTier : IJsonSerializableObject, IIdentifiable
    {
        public ulong Id { get; set; }
        public string Name { get; set; }
        public string TierIconResourcePath { get; set; }

        /// <summary>
        /// The league points covered by this tier; the calculators read both bounds as inclusive.
        /// </summary>
        public int LowerLeaguePointsBound { get; set; }
        public int UpperLeaguePointsBound { get; set; }

        /// <summary>
        /// A new player joins the highest tier whose value his Elo score reaches.
        /// </summary>
        public int EloValueForLeagueJoin { get; set; }
        public int EloValue { get; set; }

        /// <summary>
        /// Added to the lower bound, they give the points to rise out of this tier and the points
        /// below which a player falls from it.
        /// </summary>
        public int LeagueTierAdvancementModifier { get; set; }
        public int LeagueTierDeclineModifier { get; set; }

        /// <summary>
        /// Points won in this tier; on a loss they are multiplied by the loss modifier.
        /// </summary>
        public double LeaguePointsModifier { get; set; }
        public double LeaguePointsLossModifier { get; set; }

        public Color TierColor { get; set; }
        public Color RankOneColor { get; set; }
        public Color RankTwoColor { get; set; }
        public Color RankThreeColor { get; set; }

        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            // Member names must match the property names exactly, since they name the JSON keys.
            return new MemberMapBuilder<LeagueTier>(this)
                .Property("Id")
                .Property("Name")
                .Property("TierIconResourcePath")
                .Property("LowerLeaguePointsBound")
                .Property("UpperLeaguePointsBound")
                .Property("EloValueForLeagueJoin")
                .Property("EloValue")
                .Property("LeagueTierAdvancementModifier")
                .Property("LeagueTierDeclineModifier")
                .Property("LeaguePointsModifier")
                .Property("LeaguePointsLossModifier")
                .Property("TierColor")
                .Property("RankOneColor")
                .Property("RankTwoColor")
                .Property("RankThreeColor")
                .Build();
        }
    }
}
