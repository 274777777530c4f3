/*
 * Looks up the reward entry for a match type and outcome pair in a sequence supplied at
 * construction and searched anew on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class MatchRewardCollection : IMatchRewardCollection
    {
        private readonly IEnumerable<MatchRewardData> mMatchRewards;

        public MatchRewardCollection(IEnumerable<MatchRewardData> matchRewards)
        {
            mMatchRewards = matchRewards;
        }

        public MatchRewardData GetRewardData(MatchType matchType, MatchOutcomeType outcomeType)
        {
            // Single throws when zero or several entries match.
            return mMatchRewards.Single(m => m.MatchOutcomeType == outcomeType && m.MatchType == matchType);
        }
    }
}
