/*
 * Gives an executing command the entity it acts for and the gameworld controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld
{
    public interface ICommandContext
    {
        Entity Entity { get; }
        IGameworldController GameworldController { get; }
    }
}
