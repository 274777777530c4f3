/*
 * Visitor for account rewards, with one Visit overload per reward interface and the argument that
 * IAccountMetaDataReward.Accept takes.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Rewards;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IAccountMetaDataRewardVisitor
	{
		/// <summary>
		/// Adding a reward interface means adding an overload here, and every implementation of
		/// this visitor must then implement that overload.
		/// </summary>
		void Visit(IEloScoreReward eloScoreReward);
		void Visit(IExperienceReward experienceReward);
		void Visit(IAiEloScoreReward aiEloScoreReward);
		void Visit(ILeaguePointsReward leaguePointsReward);
		void Visit(ISeasonWinsReward seasonWinsReward);
		void Visit(ISoftCurrencyReward softCurrencyReward);
		void Visit(IAetherShellReward aetherShellReward);
		void Visit(IUniqueItemReward uniqueItemReward);
		void Visit(IMissionBonusPointsReward missionBonusPointsReward);
		void Visit(IHardCurrencyReward hardCurrencyReward);

	}
}
