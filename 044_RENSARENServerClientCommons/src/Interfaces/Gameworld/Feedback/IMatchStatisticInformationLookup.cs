/*
 * Answers per-agent and per-player statistics questions, including mapping an agent to its player
 * and a player to its opponent.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback
{
	public interface IMatchStatisticInformationLookup : IEventDataLookup
	{
		ulong GetPlayerIdForAgentId(int agentId);
		int GetAgentHealth(int agentId);
		bool GetAgentIsCoreForAgentId(int agentId);
		ulong GetOpponentPlayerIdForPlayerId(ulong playerId);
		string GetPlayerName(ulong playerId);
	}
}
