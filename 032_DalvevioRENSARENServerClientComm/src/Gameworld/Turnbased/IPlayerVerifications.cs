/*
 * Answers whether a player id may access an agent id.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
	public interface IPlayerVerifications
	{
		bool CanPlayerAccessAgent(int playerID, int agentID);
	}
}
