/*
 * Reward that adds an int amount of league points.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd

{
	public interface ILeaguePointsReward: IAccountMetaDataReward
	{
		int LeaguePointsAddition { get; }
	}
}
