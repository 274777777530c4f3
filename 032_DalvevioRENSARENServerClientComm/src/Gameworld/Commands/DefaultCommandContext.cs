/*
 * Holds the gameworld controller and the entity that a command reads while it executes; both are
 * plain settable properties.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class DefaultCommandContext : ICommandContext
    {
		public IGameworldController GameworldController { get; set; }

        public Entity Entity { get; set; }
    }
}
