/*
 * Backs the post-match reward screen. It exposes observable experience, soft-currency,
 * league-point and league-rank values for the UI to bind to, Apply methods paired with Has,
 * Receives and Can checks, and the match outcome and league tier reward data. It also carries
 * mission bonus state and the account and level lookups used to render progress.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Progression;

namespace RENSAREN.Client.Interfaces.ViewModels.CombatUi
{
	public interface IRewardScreenStateViewModel
	{
		IObservableValue<int> Experience { get; }
        IObservableValue<int> SoftCurrency { get; }
	    IObservableValue<int> LeaguePoints { get; }
		void ApplyTemporaryExperienceReward();
        /// <summary>
        /// Its parameter is the same kind of group identifier string that GetDataForBadge takes.
        /// </summary>
        void ApplySoftCurrencyReward(string groupIdentifier);
	    void ApplyLeaguePointsReward();

		string PlayerOutcomeTexturePath { get; }
		LeagueReward LeagueTierRewardData { get; }

		MatchOutcomeType MatchOutcomeType { get; }
	    bool HasLeaguePointsReward();
	    bool ReceivesExperienceReward();

	    bool HasMissionBonusPointReward();
	    bool CanClaimMissionBonusReward();
	    /// <summary>
	    /// Distinct from CanClaimMissionBonusReward; it pairs with ApplyMissionBonusPointReward
	    /// below.
	    /// </summary>
	    bool CanClaimAfterMissionBonusPointApply();

	    void ApplyMissionBonusPointReward();

		MatchRewardBadgeData GetDataForBadge(string groupIdentifier);
		string FormatLeaguePointsForText(int leaguePoints);

        void ClaimMissionBonusReward();

        IMissionBonusRewardViewModel AvailableMissionBonusRewards { get; }
        IObservableValue<int> ExperienceRequired { get; }
        IAccountMetaDataViewModel AccounMetaDataViewModel { get; }
        string PlayerAvatar { get; }
        IPlayerLevelDataLookup PlayerLevelDataLookup { get; }
		int AmountOfMissionBonusPointsNeededForReward { get; }
	    IObservableValue<int> LeagueRank { get; }
	    long MissionBonusSoftCurrrencyReward { get; }
	}
}
