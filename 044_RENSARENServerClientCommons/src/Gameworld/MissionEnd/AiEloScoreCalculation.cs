/*
 * Computes the change in a player's AI Elo rating after a match. Calculate reads both players'
 * AiEloScore and passes them, with the configured match score value, to the Elo calculator. The
 * reward is the new rating minus the old one. It comes with one statistics message that records
 * the new rating.
 */
using System.Collections.Generic;
using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd
{
  public class AiEloScoreCalculation : IAccountMetaDataRewardCalculation
  {
    private readonly EloPointRewardData mAiEloPointRewardData;
    private readonly IEloScoreCalculator mEloScoreCalculator;

    public AiEloScoreCalculation(
      EloPointRewardData aiEloPointRewardData,
      IEloScoreCalculator eloScoreCalculator) {
      this.mAiEloPointRewardData = aiEloPointRewardData;
      this.mEloScoreCalculator = eloScoreCalculator;
    }

    public IAccountMetaDataReward Calculate(
      ulong playerId,
      IAccountMetagameplayData accountMetagameplayData,
      ulong opponentId,
      IAccountMetagameplayData opponentMetagameplayData) {
      int aiEloScore = accountMetagameplayData.AiEloScore;
      int opponentAiEloScore = opponentMetagameplayData.AiEloScore;
      // The score value comes from the reward data given to the constructor; the match result
      // itself is not read here.
      int matchScoreValue = this.mAiEloPointRewardData.MatchScoreValue;
      double elo = this.mEloScoreCalculator.CalculateElo(aiEloScore, opponentAiEloScore, matchScoreValue);
      // The new rating is truncated before the old one is subtracted. With an old rating of 1000,
      // a calculated 1012.7 gives 12, and a calculated 987.4 gives 987 - 1000 = -13.
      return new AiEloScoreReward() {
        AiEloPointsReward = (int) elo - aiEloScore,
        RewardStatisticsMessages = AiEloScoreCalculation.CreateStatisticsMessages(elo)
      };
    }

    private static IEnumerable<IStatisticsMessage> CreateStatisticsMessages(
      double calculatedElo) {
      return new List<IStatisticsMessage>() {
        new RENSAREN.Core.Compability.Statistics.StatisticsMessage() {
          // Under the key updated-value the message carries the untruncated calculated rating, not
          // the point change.
          EventName = "UPDATE_AI_ELO_VALUE",
          EventParameters = new Dictionary<string, object>() {
            {
              "updated-value",
              calculatedElo
            }
          }
        }
      };
    }
  }
}
