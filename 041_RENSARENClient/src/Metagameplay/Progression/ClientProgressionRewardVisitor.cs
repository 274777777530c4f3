/*
 * Applies mission-end rewards to the client's account state by the visitor pattern, with one Visit
 * overload per reward type. Numeric rewards (Elo, experience, AI Elo, league points, season wins,
 * soft currency) are added both to the held account data object and to the account controller, so
 * both get the same increment. Aether shells and unique items go only to the inventory controller.
 * Mission bonus points go only to the account data, and hard currency is only logged. Every update
 * is additive, so visiting the same reward twice counts it twice.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards;

namespace RENSAREN.Client.Metagameplay.Progression
{
    public class ClientProgressionRewardVisitor : IAccountMetaDataRewardVisitor
    {
        /// <summary>
        /// Mutated in place, so increments made here land on the object passed to the constructor.
        /// </summary>
        private readonly IAccountMetagameplayData mModifiedAccountMetagameplayData;
        private readonly IAccountMetaDataController mMetaMissionGameplayController;
        private readonly IInventoryController mInventoryController;

        public ClientProgressionRewardVisitor(IAccountMetagameplayData accountMetagameplayData, IAccountMetaDataController accountMetaDataController, IInventoryController inventoryController)
        {
            mInventoryController = inventoryController;
            mModifiedAccountMetagameplayData = accountMetagameplayData;
            mMetaMissionGameplayController = accountMetaDataController;
        }

		#region Implementation of IAccountMetaDataRewardVisitor

		public void Visit(IEloScoreReward eloScoreReward)
        {
            // The local data is updated first and the controller second; both receive the same raw
            // amount, so a negative reward lowers both.
            mModifiedAccountMetagameplayData.EloScore += eloScoreReward.EloPointsReward;

            mMetaMissionGameplayController.AddEloPoints(eloScoreReward.EloPointsReward);
        }

        public void Visit(IExperienceReward experienceReward)
        {
            mModifiedAccountMetagameplayData.Experience += experienceReward.ExperiencePointsReward;

            mMetaMissionGameplayController.AddExperience(experienceReward.ExperiencePointsReward);
        }

        public void Visit(IAiEloScoreReward aiEloScoreReward)
        {
            mModifiedAccountMetagameplayData.AiEloScore += aiEloScoreReward.AiEloPointsReward;

            mMetaMissionGameplayController.AddAiEloPoints(aiEloScoreReward.AiEloPointsReward);
        }

        public void Visit(ILeaguePointsReward leaguePointsReward)
        {
            // League points and wins live on the nested season data, so SeasonAccountData must be
            // non-null when these rewards arrive.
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

        public void Visit(IAetherShellReward aetherShellReward)
        {

            // The shell id and its reason are passed through to the inventory, and no account data
            // field changes.
            mInventoryController.AddShell(aetherShellReward.AetherShellId, aetherShellReward.Reason);
        }

        public void Visit(IUniqueItemReward uniqueItemReward)
        {
            mInventoryController.AddItem(uniqueItemReward.ItemId);
        }

        public void Visit(IMissionBonusPointsReward missionBonusPointsReward)
        {
            // Only the local data changes here; unlike the other counters, no controller call is
            // made for bonus points.
            mModifiedAccountMetagameplayData.MissionBonusPoints += missionBonusPointsReward.MissionBonusPoints;
        }

        public void Visit(IHardCurrencyReward hardCurrencyReward)
        {
            // No field is changed for hard currency; the amount is only written to the log.
            RENSAREN.Core.Compability.Logging.Logger.Info("Added hard currency on server : {0}", hardCurrencyReward.HardCurrencyRewardValue);
        }

		#endregion
	}
}
