/*
 * Reward carrying an int amount of experience points.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IExperienceReward: IAccountMetaDataReward
	{
		int ExperiencePointsReward { get; }
	}
}
