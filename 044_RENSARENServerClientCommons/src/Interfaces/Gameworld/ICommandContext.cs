using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Context of a command object
    /// </summary>
    public interface ICommandContext
    {
        /// <summary>
        /// Reference to the parent gameworld controller
        /// </summary>
        IGameworldController GameworldController { get; }

        /// <summary>
        /// Reference to the parent gameworld instance
        /// </summary>
        IGameworldInstance Gameworld { get; }

        /// <summary>
        /// Reference to the parent agent factory
        /// </summary>
        IAgentFactory AgentFactory { get; }

        /// <summary>
        /// Reference to turn slot the command is executed within.
        /// </summary>
        ITurnSlot CurrentTurnSlot { get; }
    }
}
