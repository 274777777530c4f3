/*
 * Computes how many season wins a match adds and builds a statistics message with the resulting
 * total. The increment is the configured match score, returned as a SeasonWinsReward.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

using IStatisticsMessage = RENSAREN.Core.Compability.Interfaces.Statistics.IStatisticsMessage;
using StatisticsMessage = RENSAREN.Core.Compability.Statistics.StatisticsMessage;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class SeasonMatchesWonAmountCalculation : IAccountMetaDataRewardCalculation {
    private readonly int mMatchScoreValue;

    public SeasonMatchesWonAmountCalculation(int matchScoreValue) {
      mMatchScoreValue = matchScoreValue;
    }

    public IAccountMetaDataReward Calculate(
      ulong playerId, IAccountMetagameplayData accountMetagameplayData, ulong opponentId, IAccountMetagameplayData opponentMetagameplayData) {
      // The increment does not depend on either player. With 7 current wins and a score of 1, the
      // reward is 1 and the reported total is 8.
      int modificationValue = mMatchScoreValue;
      int newSeasonWins = accountMetagameplayData.SeasonAccountData.Wins + modificationValue;
      
      return new SeasonWinsReward {
        MatchesWonReward = modificationValue,
        RewardStatisticsMessages = CreateStatisticsMessages(newSeasonWins, accountMetagameplayData)
      };
    }

    /// <summary>
    /// Level and soft-currency balance are read from the account data as passed in, before this
    /// mission's rewards are applied.
    /// </summary>
    private static IEnumerable<IStatisticsMessage> CreateStatisticsMessages(int newSeasonWins, IAccountMetagameplayData accountMetagameplayData) {
      return new List<IStatisticsMessage>{
        new StatisticsMessage {
          EventName = "UPDATE_SEASON_MATCHES_WON_VALUE",
          EventParameters = new Dictionary<string, object> {
            {"updated-value", newSeasonWins},
            {"current-level", accountMetagameplayData.Level},
            {"sc-balance", accountMetagameplayData.SoftCurrency}
          }
        }
      };
    }
  }
}
