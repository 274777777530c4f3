/*
 * Reward carrying an int change in Elo points.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IEloScoreReward: IAccountMetaDataReward
	{
		int EloPointsReward { get; }

	}
}
