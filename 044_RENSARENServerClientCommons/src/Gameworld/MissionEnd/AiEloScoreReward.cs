/*
 * Mutable result of an AI Elo calculation: the point change to add, a group identifier and the
 * statistics messages to report. Accept dispatches to the visitor overload for this type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class AiEloScoreReward : IAiEloScoreReward
  {
    private int aiEloPointsReward;
    private string groupIdentifier;
    private IEnumerable<IStatisticsMessage> rewardStatisticsMessages;

    /// <summary>
    /// Can be negative, since AiEloScoreCalculation sets it to the truncated new rating minus the
    /// old one.
    /// </summary>
    public int AiEloPointsReward {
      get {
        return this.aiEloPointsReward;
      }
      set {
        this.aiEloPointsReward = value;
      }
    }

    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    /// <summary>
    /// AiEloScoreCalculation never sets this, so it stays null unless a caller assigns it.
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
