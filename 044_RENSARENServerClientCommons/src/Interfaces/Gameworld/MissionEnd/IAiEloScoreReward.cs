/*
 * Reward whose only own member is the int AiEloPointsReward.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IAiEloScoreReward: IAccountMetaDataReward
	{
		int AiEloPointsReward { get; }
	}
}
