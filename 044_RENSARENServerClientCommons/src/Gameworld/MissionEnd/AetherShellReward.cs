/*
 * Holds a reward identified by an aether shell id, together with a group identifier, a reason text
 * and the statistics messages to report with it. Accept passes the reward to the visitor, which
 * applies it.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class AetherShellReward : IAetherShellReward
  {
    private ulong aetherShellId;
    private string groupIdentifier;
    private IEnumerable<IStatisticsMessage> rewardStatisticsMessages;
    private string reason;

    public ulong AetherShellId {
      get {
        return this.aetherShellId;
      }
      set {
        this.aetherShellId = value;
      }
    }

    /// <summary>
    /// Overload resolution uses this class's static type, so the visitor's handler for this reward
    /// type is chosen without any cast.
    /// </summary>
    public void Accept(IAccountMetaDataRewardVisitor accountRewardVisitor) {
      accountRewardVisitor.Visit(this);
    }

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

    public string Reason {
      get {
        return this.reason;
      }
      set {
        this.reason = value;
      }
    }
  }
}
