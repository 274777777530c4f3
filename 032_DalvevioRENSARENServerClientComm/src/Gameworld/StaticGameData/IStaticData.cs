/*
 * Groups the game, agent and global static data behind one access point.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
	public interface IStaticData
	{
		IGameData GameData { get; }
		IAgentData AgentData { get; }
		IGlobalData Globals { get; }
	}
}
