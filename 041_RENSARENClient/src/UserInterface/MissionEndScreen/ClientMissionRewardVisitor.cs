/*
 * Applies each kind of mission reward on the client by double dispatch: a reward calls the
 * matching Visit overload. That overload adds the reward amount to the account metagameplay data
 * object it was given and hands the same amount to the meta mission gameplay controller. For
 * numeric rewards the two stay in step: an experience reward of 50 on an account at 1200 leaves
 * Experience at 1250 and calls AddExperience(50). Aether shells and unique items reach only the
 * controller, and hard currency only reaches the log. The visitor keeps no state of its own, so
 * visiting the same reward twice adds it twice.
 */
namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
    using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards;

    public class ClientMissionRewardVisitor : IAccountMetaDataRewardVisitor
    {
        /// <summary>
        /// The account data object is changed in place, so every holder of the same reference sees
        /// the new totals.
        /// </summary>
        private readonly IAccountMetagameplayData mModifiedAccountMetagameplayData;
        /// <summary>
        /// Receives each reward as well, so the controller side gets the same amounts that are
        /// added to the account data.
        /// </summary>
        private readonly IMetaMissionGameplayController mMetaMissionGameplayController;

        public ClientMissionRewardVisitor(IAccountMetagameplayData accountMetagameplayData, IMetaMissionGameplayController metaMissionGameplayController)
        {
            mModifiedAccountMetagameplayData = accountMetagameplayData;
            mMetaMissionGameplayController = metaMissionGameplayController;
        }

        public void Visit(IEloScoreReward eloScoreReward)
        {
            mModifiedAccountMetagameplayData.EloScore += eloScoreReward.EloPointsReward;
            mMetaMissionGameplayController.AddEloScore(eloScoreReward.EloPointsReward);
        }

        public void Visit(IExperienceReward experienceReward)
        {
            mModifiedAccountMetagameplayData.Experience += experienceReward.ExperiencePointsReward;
            mMetaMissionGameplayController.AddExperience(experienceReward.ExperiencePointsReward);
        }

        public void Visit(IAiEloScoreReward aiEloScoreReward)
        {
            mModifiedAccountMetagameplayData.AiEloScore += aiEloScoreReward.AiEloPointsReward;
            mMetaMissionGameplayController.AddAiEloScore(aiEloScoreReward.AiEloPointsReward);
        }

        public void Visit(ILeaguePointsReward leaguePointsReward)
        {
            // League points and season wins are added to the nested season record rather than the
            // top-level account data.
            mModifiedAccountMetagameplayData.SeasonAccountData.LeaguePoints += leaguePointsReward.LeaguePointsAddition;
            mMetaMissionGameplayController.AddLeaguePoints(leaguePointsReward.LeaguePointsAddition);
        }

        public void Visit(ISeasonWinsReward seasonWinsReward)
        {
            mModifiedAccountMetagameplayData.SeasonAccountData.Wins += seasonWinsReward.MatchesWonReward;
            mMetaMissionGameplayController.AddSeasonWins(seasonWinsReward.MatchesWonReward);
        }

        public void Visit(ISoftCurrencyReward softCurrencyReward)
        {
            mModifiedAccountMetagameplayData.SoftCurrency += softCurrencyReward.SoftCurrencyRewardValue;
            mMetaMissionGameplayController.AddSoftCurrency(softCurrencyReward.SoftCurrencyRewardValue);
        }

        /// <summary>
        /// Aether shells have no counter on the account data; the controller gets the shell id and
        /// the reason together.
        /// </summary>
        public void Visit(IAetherShellReward aetherShellReward)
        {
            mMetaMissionGameplayController.AddAetherShell(aetherShellReward.AetherShellId, aetherShellReward.Reason);
        }

        public void Visit(IMissionBonusPointsReward missionBonusPointsReward)
        {
            mModifiedAccountMetagameplayData.MissionBonusPoints += missionBonusPointsReward.MissionBonusPoints;
            mMetaMissionGameplayController.AddMissionBonusPoints(missionBonusPointsReward.MissionBonusPoints);
        }

        /// <summary>
        /// Unique items go to the controller only, like aether shells.
        /// </summary>
        public void Visit(IUniqueItemReward uniqueItemReward)
        {
            mMetaMissionGameplayController.AddUniqueItem(uniqueItemReward.ItemId);
        }

        /// <summary>
        /// Hard currency is credited on the server; neither the account data nor the controller
        /// holds a hard currency total, so it is only logged here.
        /// </summary>
        public void Visit(IHardCurrencyReward hardCurrencyReward)
        {
            RENSAREN.Core.Compability.Logging.Logger.Info("Added hard currency on server : {0}", hardCurrencyReward.HardCurrencyRewardValue);
        }
    }
}
