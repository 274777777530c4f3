/*
 * Mutable result of a ranked Elo calculation: the signed point change, a group identifier and
 * statistics messages. Accept hands it to the visitor overload for this type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class EloScoreReward : IEloScoreReward
  {
    private int eloPointsReward;
    private string groupIdentifier;
    private IEnumerable<IStatisticsMessage> rewardStatisticsMessages;

    /// <summary>
    /// Can be negative, since EloScoreCalculation sets it to the truncated new rating minus the old
    /// one.
    /// </summary>
    public int EloPointsReward {
      get {
        return this.eloPointsReward;
      }
      set {
        this.eloPointsReward = value;
      }
    }

    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    /// <summary>
    /// EloScoreCalculation leaves this unset, so it stays null unless assigned elsewhere.
    /// </summary>
    public string GroupIdentifier {
      get {
        return this.groupIdentifier;
      }
      set {
        this.groupIdentifier = value;
      }
    }

    public IEnumerable<IStatisticsMessage> RewardStatisticsMessages {
      get {
        return this.rewardStatisticsMessages;
      }
      set {
        this.rewardStatisticsMessages = value;
      }
    }
  }
}
