/*
 * Computes the change in a player's ranked Elo rating after a match, on EloScore instead of the AI
 * rating. Calculate passes both players' ratings and the configured match score value to the Elo
 * calculator. The reward is the new rating minus the old one. The attached statistics message also
 * records the player's level and soft currency balance, as read from the account data at
 * calculation time.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class EloScoreCalculation : IAccountMetaDataRewardCalculation
  {
    private readonly EloPointRewardData mEloPointRewardData;
    private readonly IEloScoreCalculator mEloScoreCalculator;

    public EloScoreCalculation(
      EloPointRewardData eloPointRewardData,
      IEloScoreCalculator eloScoreCalculator) {
      this.mEloPointRewardData = eloPointRewardData;
      this.mEloScoreCalculator = eloScoreCalculator;
    }

    public IAccountMetaDataReward Calculate(
      ulong playerId,
      IAccountMetagameplayData accountMetagameplayData,
      ulong opponentId,
      IAccountMetagameplayData opponentMetagameplayData) {
      int eloScore = accountMetagameplayData.EloScore;
      int opponentEloScore = opponentMetagameplayData.EloScore;
      // The score value comes from the reward data given to the constructor; the match result
      // itself is not read here.
      int matchScoreValue = this.mEloPointRewardData.MatchScoreValue;
      double elo = this.mEloScoreCalculator.CalculateElo(eloScore, opponentEloScore, matchScoreValue);
      // The new rating is truncated before subtracting. With an old rating of 1500, a calculated
      // 1520.9 gives 20, and a calculated 1479.6 gives 1479 - 1500 = -21.
      int eloPointsReward = (int) elo - eloScore;
      return new EloScoreReward() {
        EloPointsReward = eloPointsReward,
        RewardStatisticsMessages = EloScoreCalculation.CreateStatisticsMessages(elo, accountMetagameplayData)
      };
    }

    private static IEnumerable<IStatisticsMessage> CreateStatisticsMessages(
      double calculatedElo,
      IAccountMetagameplayData accountMetagameplayData) {
      return new List<IStatisticsMessage>() {
        new RENSAREN.Core.Compability.Statistics.StatisticsMessage() {
          // The reported rating is untruncated, so it can differ by a fraction from the old rating
          // plus EloPointsReward.
          EventName = "UPDATE_ELO_VALUE",
          EventParameters = new Dictionary<string, object>() {
            {
              "updated-value",
              calculatedElo
            },
            {
              "current-level",
              accountMetagameplayData.Level
            },
            {
              "sc-balance",
              accountMetagameplayData.SoftCurrency
            }
          }
        }
      };
    }
  }
}
