/*
 * Collects reward calculations and runs them all for one player at mission end. Each non-null
 * reward is stored in a delayed-reward collection that callers read through DelayedRewards.
 * Calculations must be registered with AddRewardDistribution before DistributeRewardsForClient
 * runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Dalvevio.Core.Compatibility.Functional;

using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionRewardProcessor : IMissionRewardProcessor {
    /// <summary>
    /// Kept in insertion order, so calculations run in the order the factory adds them.
    /// </summary>
    private readonly ICollection<IAccountMetaDataRewardCalculation> mMetaAccountDataRewardCalculations = new Collection<IAccountMetaDataRewardCalculation>();

    /// <summary>
    /// Collects rewards across calls; running distribution again appends further rewards rather
    /// than replacing earlier ones.
    /// </summary>
    private readonly DelayedAccountMetaDataRewards mDelayedAccountMetaDataRewards = new DelayedAccountMetaDataRewards();

    #region IMissionRewardProcessor Members

    public IDelayedAccountMetaDataRewards DelayedRewards {
      get {
        return mDelayedAccountMetaDataRewards;
      }
    }

    public void AddRewardDistribution(IAccountMetaDataRewardCalculation rewardCalculation) {
      mMetaAccountDataRewardCalculations.Add(rewardCalculation);
    }

    public void DistributeRewardsForClient(
      ulong playerId, IAccountMetagameplayData player, ulong opponentId, IAccountMetagameplayData opponent, IAccountMetaDataRewardVisitor accountMetaDataRewardVisitor) {
      // A calculation returning null, such as league points outside a season, adds nothing.
      mMetaAccountDataRewardCalculations.Apply(c => {
        IAccountMetaDataReward reward = c.Calculate(playerId, player, opponentId, opponent);
        if (reward != null) {
          mDelayedAccountMetaDataRewards.Add(reward);
        }
      });
    }

    #endregion
  }
}
