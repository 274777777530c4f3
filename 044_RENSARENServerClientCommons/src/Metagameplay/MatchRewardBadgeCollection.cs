using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class MatchRewardBadgeCollection : IMatchRewardBadgeCollection
    {
        private readonly IEnumerable<MatchRewardBadgeData> mMatchRewardBadgeData;
        private readonly Dictionary<ulong, MatchRewardBadgeData> mMatchRewardBadgesById;
        public MatchRewardBadgeCollection( IEnumerable<MatchRewardBadgeData> matchRewardBadgeData)
        {
            mMatchRewardBadgeData = matchRewardBadgeData;

            // Ids must be unique: a duplicate id makes ToDictionary throw ArgumentException, and a
            // null sequence throws ArgumentNullException.
            mMatchRewardBadgesById = mMatchRewardBadgeData.ToDictionary(c => c.Id, new AotCompatibleComparer<ulong>());
        }

        public IEnumerator<MatchRewardBadgeData> GetEnumerator()
        {
            // Walks the sequence as passed, in its own order, not the id lookup.
            return mMatchRewardBadgeData.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException rather than returning null.
        /// </summary>
        public MatchRewardBadgeData this[ulong matchRewardBadgeId] { get { return mMatchRewardBadgesById[ matchRewardBadgeId]; }}
    }
}
