/*
 * Bundles the result of one match into a single JSON-serializable object: match type and outcome,
 * two sets of Elo point data, league points, soft currency, season matches won, experience and
 * mission bonus points. GetMemberMap names all nine properties, so each is part of the serialized
 * map. The reward types come from the mission-end serializable data namespace.
 */
using System.Collections.Generic;

using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public class MatchRewardData : IJsonSerializableObject
    {
        public MatchType MatchType
        {
            get;
            set;
        }

        public MatchOutcomeType MatchOutcomeType
        {
            get;
            set;
        }

        /// <summary>
        /// Same type as EloPointRewardData below, so the two are told apart only by their property
        /// names in the member map.
        /// </summary>
        public EloPointRewardData AiEloPointRewardData
        {
            get;
            set;
        }

        public EloPointRewardData EloPointRewardData
        {
            get;
            set;
        }

        public LeaguePointsRewardData LeaguePointsRewardData
        {
            get;
            set;
        }

        public SoftCurrencyRewardData SoftCurrencyRewardData
        {
            get;
            set;
        }

        public SeasonMatchesWonRewardData SeasonMatchesWonRewardData
        {
            get;
            set;
        }

        public ExperienceRewardData ExperienceRewardData
        {
            get;
            set;
        }

        public MissionBonusPointsRewardData MissionBonusPointsRewardData
        {
            get;
            set;
        }

        /// <summary>
        /// The names follow the declaration order of the properties, and any new reward property
        /// needs its name added here as well or it stays out of the map.
        /// </summary>
        public IDictionary<string, SerializableMember> GetMemberMap()
        {
            return new MemberMapBuilder<MatchRewardData>(this)
                .Property("MatchType")
                .Property("MatchOutcomeType")
                .Property("AiEloPointRewardData")
                .Property("EloPointRewardData")
                .Property("LeaguePointsRewardData")
                .Property("SoftCurrencyRewardData")
                .Property("SeasonMatchesWonRewardData")
                .Property("ExperienceRewardData")
                .Property("MissionBonusPointsRewardData")
                .Build();
        }
    }
}
