/*
 * Reward carrying a count of matches won as an int.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface ISeasonWinsReward: IAccountMetaDataReward
	{
		int MatchesWonReward { get; }
	}
}
