/*
 * Hands out match reward and reward badge definitions from static gameplay data. Both come from
 * mStaticData on every call, with nothing kept in this class.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.ServerClientCommons.VisualGameworld
{
    public class DefaultGameplayDataExtractor : IGameplayDataExtractor
    {
        private readonly IStaticData mStaticData;

        public DefaultGameplayDataExtractor(IStaticData staticData)
        {
            mStaticData = staticData;
        }

        public IEnumerable<MatchRewardData> ExtractMatchRewards()
        {
            return mStaticData.GameplayData.MatchRewards;
        }

        public IEnumerable<MatchRewardBadgeData> ExtractMatchRewardBadges()
        {
            return mStaticData.GameplayData.MatchRewardBadges;
        }
    }
}
