/*
 * Mission-end reward holding bonus points, dispatched to visitors through its own Visit overload.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionBonusPointsReward : IMissionBonusPointsReward {
    #region IMissionBonusPointsReward implementation

    public int MissionBonusPoints { get; set; }

    public void Accept(IAccountMetaDataRewardVisitor accountRewardVisitor) {
      accountRewardVisitor.Visit(this);
    }

    #endregion

    #region IAccountMetaDataReward implementation

    /// <summary>
    /// The setter is private and nothing in this class assigns it, so it keeps its default null.
    /// </summary>
    public string GroupIdentifier { get; private set; }

    public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }

    #endregion
  }
}
