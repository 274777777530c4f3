/*
 * Mission-end reward carrying a hard-currency amount and a reason, plus the group identifier and
 * statistics messages every account reward exposes.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class HardCurrencyReward : IHardCurrencyReward {
    #region IAccountMetaDataReward implementation

    public string GroupIdentifier { get; set; }

    public IEnumerable<IStatisticsMessage> RewardStatisticsMessages { get; set; }

    #endregion

    #region IHardCurrencyReward implementation

    public int HardCurrencyRewardValue { get; set; }

    public string Reason { get; set; }

    /// <summary>
    /// Calls Visit with this object's static type, so the visitor's hard-currency overload is
    /// chosen, giving double dispatch without type checks.
    /// </summary>
    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    #endregion
  }
}
