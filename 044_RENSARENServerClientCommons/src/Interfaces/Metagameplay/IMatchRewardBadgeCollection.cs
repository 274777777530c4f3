/*
 * Declares an enumerable of match reward badge data that is also indexed by badge id.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface IMatchRewardBadgeCollection : IEnumerable<MatchRewardBadgeData>
    {
        #region properties
        MatchRewardBadgeData this[ulong matchRewardBadgeId] { get; }
        #endregion
    }
}
