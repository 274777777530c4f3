/*
 * Notified with the id of a player who leaves the game.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IPlayerLeaveMissionEndController
	{
		void OnPlayerLeftGame(ulong playerID);
	}
}
