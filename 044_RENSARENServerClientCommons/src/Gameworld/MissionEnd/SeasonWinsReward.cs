/*
 * Mission-end reward holding the number of season wins to add, dispatched to visitors through its
 * own Visit overload.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class SeasonWinsReward : ISeasonWinsReward {
    #region ISeasonWinsReward Members

    public int MatchesWonReward { get; set; }

    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    #endregion

    #region IAccountMetaDataReward Members

    public string GroupIdentifier { get; set; }

    public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }

    #endregion
  }
}
