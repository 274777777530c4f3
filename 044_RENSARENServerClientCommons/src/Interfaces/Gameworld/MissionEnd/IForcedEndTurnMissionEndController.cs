/*
 * Told of each forced turn end by player id, and resets that player's forced-end-turn count.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.MissionEnd
{
	public interface IForcedEndTurnMissionEndController
	{
		void OnForcedEndTurn(ulong playerId);
		void ResetForcedEndTurnCount(ulong playerId);
	}
}
