/*
 * Mutable experience reward holding the points to grant, a group identifier and statistics
 * messages. Accept passes it to the visitor overload for this type.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class ExperienceReward : IExperienceReward
  {
    private int experiencePointsReward;
    private string groupIdentifier;
    private IEnumerable<IStatisticsMessage> rewardStatisticsMessages;

    /// <summary>
    /// ExperienceCalculation copies this straight from configured data, so it holds whatever value
    /// that data has, including zero.
    /// </summary>
    public int ExperiencePointsReward {
      get {
        return this.experiencePointsReward;
      }
      set {
        this.experiencePointsReward = value;
      }
    }

    public void Accept(IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      accountMetaDataRewardVisitor.Visit(this);
    }

    public string GroupIdentifier {
      get {
        return this.groupIdentifier;
      }
      set {
        this.groupIdentifier = value;
      }
    }

    /// <summary>
    /// Null unless assigned, since ExperienceCalculation does not set it.
    /// </summary>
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
