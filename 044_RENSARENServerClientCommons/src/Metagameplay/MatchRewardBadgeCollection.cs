/*
 * Wraps match reward badge data in a generic by-id collection, keyed by each badge's Id.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class MatchRewardBadgeCollection : DataByIdCollection<MatchRewardBadgeData>, IMatchRewardBadgeCollection
    {
        /// <summary>
        /// The lambda is the key selector the base constructor receives alongside the badge
        /// sequence.
        /// </summary>
        public MatchRewardBadgeCollection( IEnumerable<MatchRewardBadgeData> matchRewardBadgeData) : base(matchRewardBadgeData, c => c.Id)
        {
        }
    }
}
