/*
 * Builds a MissionRewardProcessor for one match type and outcome. It looks up the configured
 * reward data and registers a calculation for each reward kind that data contains. League tiers
 * and the current season come from the League given at construction. Badge rewards come from the
 * injected provider.
 */
using System.Collections.Generic;

using RENSAREN.Core.Compability.Time;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd.SerializableData;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.ServerClientCommons.Metagameplay.Leagues;

namespace RENSAREN.ServerClientCommons.Gameworld.MissionEnd {
  public class MissionRewardProcessorFactory : IMissionRewardProcessorFactory {
    private readonly IEnumerable<LeagueTier> mLeagueTiers;

    private readonly IMatchRewardCollection mMatchRewardCollection;

    private readonly IBadgeRewardProvider mBadgeRewardProvider;

    private readonly League mLeague;

    public MissionRewardProcessorFactory(League league, IMatchRewardCollection matchRewardCollection, IBadgeRewardProvider badgeRewardProvider) {
      mLeague = league;
      // Tiers are read once at construction and shared by the league calculators of every
      // processor built later.
      mLeagueTiers = league.Tiers;
      mMatchRewardCollection = matchRewardCollection;
      mBadgeRewardProvider = badgeRewardProvider;
    }

    #region IMissionRewardProcessorFactory Members

    /// <summary>
    /// Each call returns a new processor with its own delayed-reward store. Kinds whose data is
    /// null are left out, so the processor may have no calculations at all.
    /// </summary>
    public IMissionRewardProcessor CreateMissionRewardDistributor(MatchType matchType, MatchOutcomeType matchOutcomeType) {
      MatchRewardData rewardData = mMatchRewardCollection.GetRewardData(matchType, matchOutcomeType);

      // Built on every call but used only by the league-point calculation.
      var leaguePointCalculator = new LeaguePointCalculator(new WinProbabilityCalculator(), mLeagueTiers);
      var leagueTierCalculator = new LeagueTierCalculator(mLeagueTiers);
      LeagueSeasonCalculator leagueSeasonCalculator = new LeagueSeasonCalculator();
      MissionRewardProcessor missionRewardProcessor = new MissionRewardProcessor();

      if (rewardData.ExperienceRewardData != null) {
        missionRewardProcessor.AddRewardDistribution(new ExperienceCalculation(rewardData.ExperienceRewardData));
      }

      if (rewardData.AiEloPointRewardData != null) {
        // AI Elo and player Elo each get their own score calculator bound to their own reward
        // data, so the two settings never mix.
        missionRewardProcessor.AddRewardDistribution(new AiEloScoreCalculation(
          rewardData.AiEloPointRewardData, new EloScoreCalculator(rewardData.AiEloPointRewardData, new WinProbabilityCalculator())
        ));
      }

      if (rewardData.EloPointRewardData != null) {
        missionRewardProcessor.AddRewardDistribution(new EloScoreCalculation(
          rewardData.EloPointRewardData, new EloScoreCalculator(rewardData.EloPointRewardData, new WinProbabilityCalculator())
        ));
      }

      if (rewardData.LeaguePointsRewardData != null) {
        // The season is resolved now from the current time provider, so a processor built just
        // before a season boundary keeps the season current at build time.
        LeagueSeason currentSeason = leagueSeasonCalculator.CurrentSeason(mLeague, ATimeProvider.Current);
        missionRewardProcessor.AddRewardDistribution(
          new LeaguePointCalculation(rewardData.LeaguePointsRewardData, rewardData.EloPointRewardData, leaguePointCalculator, leagueTierCalculator, currentSeason)
        );
      }

      // One soft-currency block adds four calculations: a base amount under the "SoftCurrency"
      // group, then one badge bonus each for "Damage", "Speed" and "Shell", all from the same
      // data.
      if (rewardData.SoftCurrencyRewardData != null) {
        missionRewardProcessor.AddRewardDistribution(new SoftCurrencyCalculation(rewardData.SoftCurrencyRewardData, "SoftCurrency"));
        missionRewardProcessor.AddRewardDistribution(new BadgeSoftCurrencyRewardCalculation(mBadgeRewardProvider, "Damage", rewardData.SoftCurrencyRewardData));
        missionRewardProcessor.AddRewardDistribution(new BadgeSoftCurrencyRewardCalculation(mBadgeRewardProvider, "Speed", rewardData.SoftCurrencyRewardData));
        missionRewardProcessor.AddRewardDistribution(new BadgeSoftCurrencyRewardCalculation(mBadgeRewardProvider, "Shell", rewardData.SoftCurrencyRewardData));
      }

      if (rewardData.SeasonMatchesWonRewardData != null) {
        // Only the match score value is passed, so a won match adds that many season wins.
        missionRewardProcessor.AddRewardDistribution(new SeasonMatchesWonAmountCalculation(rewardData.SeasonMatchesWonRewardData.MatchScoreValue));
      }

      if (rewardData.MissionBonusPointsRewardData != null) {
        missionRewardProcessor.AddRewardDistribution(new MissionBonusPointRewardCalculation(rewardData.MissionBonusPointsRewardData));
      }

      return missionRewardProcessor;
    }

    #endregion
  }
}
