/*
 * Exposes match reward and match reward badge data taken from the composite. Each list is fetched
 * and copied on its first read and then cached in a field, so later reads return the same list.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
	public class StaticGameplayData : IGameplayData
	{
	    private readonly IComposite mComposite;
        private IEnumerable<MatchRewardData> mMatchRewards;
        private IEnumerable<MatchRewardBadgeData> mMatchRewardBadges;

	    public StaticGameplayData(IComposite composite)
	    {
	        mComposite = composite;
	    }

        public IEnumerable<MatchRewardData> MatchRewards
        {
            // The ?? check refetches only while the field is null. An empty result is still a
            // non-null list, so it is cached too.
            get { return mMatchRewards ?? (mMatchRewards = mComposite.GetComponents<MatchRewardData>().ToList()); }
        }

        public IEnumerable<MatchRewardBadgeData> MatchRewardBadges
        {
            // The same lazy fetch-and-cache as MatchRewards, stored separately in
            // mMatchRewardBadges.
            get { return mMatchRewardBadges ?? (mMatchRewardBadges = mComposite.GetComponents<MatchRewardBadgeData>().ToList()); }
        }
	}
}
