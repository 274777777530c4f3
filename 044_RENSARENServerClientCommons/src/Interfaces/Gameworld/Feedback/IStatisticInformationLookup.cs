/*
 * Supplies mission-level data for statistics: the mission id, turn count and map name. It also
 * maps player and agent ids to accounts, sessions, loadouts, agent templates and health.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface IStatisticInformationLookup : IEventDataLookup
	{

		System.Guid MissionId { get; }
		int TotalTurnCount { get; }
		string MapName { get; }
		string GetAccountIdForPlayerId(ulong playerId);
		ulong GetSessionIdForPlayerId(ulong playerId);
		string GetAgentInternalNameForAgentId(int agentId);
		ulong GetPlayerIdForAgentId(int agentId);
		void NextTurn();
		Loadout GetLoadoutForPlayerId(ulong playerId);
		int GetAgentHealth(int agentId);
		IAgentTemplate GetAgentTemplateForAgentId(int agentId);
		int GetCurrentTurnForIdentity(string identity);
	}
}
