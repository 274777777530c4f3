/*
 * Chooses the badge a player earns in one of three statistic groups. CalculateReceivedBadge maps
 * the group name Damage, Speed or Shell to a yes-or-no check on the match statistics. It then
 * looks up the one configured badge entry whose group and success flag both match. Any other group
 * identifier, or null, yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class BadgeRewardProvider : IBadgeRewardProvider
  {
    /// <summary>
    /// These strings are both the group identifiers accepted by CalculateReceivedBadge and the
    /// Group values searched for in the badge data.
    /// </summary>
    private const string DAMAGE = "Damage";
    private const string SPEED = "Speed";
    private const string SHELL = "Shell";

    private readonly IMatchStatisticsProvider mMatchStatistics;
    /// <summary>
    /// Must hold a successful and an unsuccessful entry for every group that can be asked for.
    /// </summary>
    private readonly IEnumerable<MatchRewardBadgeData> mBadgeData;

    public BadgeRewardProvider(
      IMatchStatisticsProvider matchStatistics,
      IEnumerable<MatchRewardBadgeData> badgeData) {
      this.mMatchStatistics = matchStatistics;
      this.mBadgeData = badgeData;
    }

    public MatchRewardBadgeData CalculateReceivedBadge(ulong playerId, string groupIdentifier) {
      if (groupIdentifier != null) {
        switch (groupIdentifier) {
          case DAMAGE:
            return this.CalculateShipwrecker(playerId);
          case SPEED:
            return this.CalculateQuickThinker(playerId);
          case SHELL:
            return this.CalculateHelpingHand(playerId);
        }
      }

      return null;
    }

    private MatchRewardBadgeData CalculateShipwrecker(ulong playerId) {
      bool wasSuccessful = this.mMatchStatistics.IsShipwrecker(playerId);
      return this.LookupBadge(DAMAGE, wasSuccessful);
    }

    private MatchRewardBadgeData CalculateQuickThinker(ulong playerId) {
      bool wasSuccessful = this.mMatchStatistics.IsQuickThinker(playerId);
      return this.LookupBadge(SPEED, wasSuccessful);
    }

    private MatchRewardBadgeData CalculateHelpingHand(ulong playerId) {
      bool wasSuccessful = this.mMatchStatistics.IsHelpingHand(playerId);
      return this.LookupBadge(SHELL, wasSuccessful);
    }

    /// <summary>
    /// Single needs exactly one entry per group and success value. A missing pair, or a duplicated
    /// one such as two Damage entries with GroupSuccessful true, throws instead of returning.
    /// </summary>
    private MatchRewardBadgeData LookupBadge(string group, bool wasSuccessful) {
      return this.mBadgeData.Single<MatchRewardBadgeData>(data => data.Group == group && data.GroupSuccessful == wasSuccessful);
    }
  }
}
