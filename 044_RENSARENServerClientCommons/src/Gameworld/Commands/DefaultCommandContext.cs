/*
 * Holds the values a command reads while executing: the current turn slot, the controller and the
 * agent factory.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Commands
{
	public class DefaultCommandContext : ICommandContext
	{
		public ITurnSlot CurrentTurnSlot { get; set; }

		public IGameworldController GameworldController { get; set; }

		public IGameworldInstance Gameworld
		{
			// Reads through the controller on every access, so GameworldController must be set
			// before Gameworld is used.
			get { return GameworldController.Gameworld; }
		}

		public IAgentFactory AgentFactory { get; set; }
	}
}
