/*
 * Works out the signed league-point change a player earns from one match. Both players' season
 * points and the match score go through a point calculator. A tier calculator then checks whether
 * the result crosses a tier boundary and, if it does, snaps the result to that tier's entry value.
 * The change is returned as a LeaguePointReward. The reward carries two statistics messages
 * reporting the new total.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Interfaces.Statistics;
using RENSAREN.Core.Compability.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

using IStatisticsMessage = RENSAREN.Core.Compability.Interfaces.Statistics.IStatisticsMessage;
using StatisticsMessage = RENSAREN.Core.Compability.Statistics.StatisticsMessage;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class LeaguePointCalculation : IAccountMetaDataRewardCalculation {

    /// <summary>
    /// Stored but not read by any member of this class.
    /// </summary>
    private readonly LeaguePointsRewardData mLeaguePointsRewardData;

    private readonly EloPointRewardData mEloPointRewardData;

    private readonly ILeaguePointCalculator mLeaguePointCalculator;

    private readonly ILeagueTierCalculator mLeagueTierCalculator;

    /// <summary>
    /// May be null when no season is current, in which case Calculate yields no reward.
    /// </summary>
    private readonly LeagueSeason mCurrentSeason;

    public LeaguePointCalculation(
      LeaguePointsRewardData leaguePointsRewardData, EloPointRewardData eloPointRewardData, ILeaguePointCalculator leaguePointCalculator,
      ILeagueTierCalculator leagueTierCalculator, LeagueSeason currentSeason) {
      mLeaguePointsRewardData = leaguePointsRewardData;
      mEloPointRewardData = eloPointRewardData;
      mLeaguePointCalculator = leaguePointCalculator;
      mLeagueTierCalculator = leagueTierCalculator;
      mCurrentSeason = currentSeason;
    }

    #region IAccountMetaDataRewardCalculation implementation

    public IAccountMetaDataReward Calculate(
      ulong playerId, IAccountMetagameplayData accountMetagameplayData, ulong opponentId, IAccountMetagameplayData opponentMetagameplayData) {
      // A null reward is skipped by MissionRewardProcessor, so no league points change outside a
      // season.
      if (mCurrentSeason == null) {
        return null;
      }

      // The match score from the Elo reward data is the outcome value fed to the league-point
      // formula.
      int accountMatchOutcomeScore = mEloPointRewardData.MatchScoreValue;
      int accountSeasonLeaguePoints = accountMetagameplayData.SeasonAccountData.LeaguePoints;
      int opponentSeasonLeaguePoints = opponentMetagameplayData.SeasonAccountData.LeaguePoints;
      ulong oldLeagueTierId = mLeagueTierCalculator.GetTierIdForLeaguePoints(accountSeasonLeaguePoints);

      double newLeaguePoints = mLeaguePointCalculator.CalculateLeaguePoints(accountSeasonLeaguePoints, opponentSeasonLeaguePoints, accountMatchOutcomeScore);

      // The cast truncates toward zero before the tier lookup, so 1019.9 is looked up as 1019.
      ulong newLeagueTierId = mLeagueTierCalculator.GetTierIdForLeaguePoints((int) newLeaguePoints);

      if (!(oldLeagueTierId == newLeagueTierId)) {
        // When the tier changes, the raw result is replaced by the new tier's fixed entry value.
        // For example, with 1000 old points and a 1020 result in a different tier whose tier-up
        // value is 1010, the total becomes 1010.
        newLeaguePoints = newLeaguePoints - accountSeasonLeaguePoints > 0 ?
          mLeagueTierCalculator.GetTierUpPointsForTierId(newLeagueTierId) : mLeagueTierCalculator.GetTierDownPointsForTierId(newLeagueTierId);
      }

      // The change is truncated toward zero: 1012.7 - 1000 gives 12, and a result of 996.6 gives
      // -3.
      int calculatedModification = (int) (newLeaguePoints - accountSeasonLeaguePoints);

      IEnumerable<IStatisticsMessage> statisticsMessages = CreateStatisticsMessages(newLeaguePoints, calculatedModification, accountMetagameplayData.Level);

      return new LeaguePointReward {
        LeaguePointsAddition = calculatedModification,
        RewardStatisticsMessages = statisticsMessages
      };
    }

    /// <summary>
    /// The first message uses the season's own event name. The second reports the total, the change
    /// and the player's level. Both carry the unrounded point value.
    /// </summary>
    private IEnumerable<IStatisticsMessage> CreateStatisticsMessages(double calculatedLeaguePoints, int modification, int level) {
      return new List<IStatisticsMessage> {
        new StatisticsMessage {
          EventName = mCurrentSeason.StatisticsEventIdentifier,
          EventParameters = new Dictionary<string, object> {
            {"LeaguePoints", calculatedLeaguePoints},
            {"Context", "MissionOutcome"}
          }
        },
        new StatisticsMessage {
          EventName = "UPDATE_LP_VALUE",
          EventParameters = new Dictionary<string, object> {
            {"updated-value", calculatedLeaguePoints},
            {"change-lp-amount", modification},
            {"current-level", level}
          }
        }
      };
    }

    #endregion
  }
}
