/*
 * Mission-end reward holding a league-point change, dispatched to visitors through its own Visit
 * overload.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class LeaguePointReward : ILeaguePointsReward {
    #region ILeaguePointsReward implementation

    /// <summary>
    /// Signed: LeaguePointCalculation sets a negative value when the player loses points.
    /// </summary>
    public int LeaguePointsAddition { get; set; }

    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    #endregion

    #region IAccountMetaDataReward implementation

    public string GroupIdentifier { get; set; }

    public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }

    #endregion
  }
}
