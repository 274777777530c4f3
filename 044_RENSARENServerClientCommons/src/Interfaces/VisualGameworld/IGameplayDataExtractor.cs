/*
 * Supplies match reward definitions and match reward badge definitions as two separate sequences.
 */
using System.Collections.Generic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld {
    public interface IGameplayDataExtractor {
        IEnumerable<MatchRewardData> ExtractMatchRewards();
        IEnumerable<MatchRewardBadgeData> ExtractMatchRewardBadges();
    }
}
