/*
 * Called with a player's id when that player skips the AI mission.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface ISkipTutorialMissionController
	{
		void OnSkipAiMission(ulong playerID);
	}
}
