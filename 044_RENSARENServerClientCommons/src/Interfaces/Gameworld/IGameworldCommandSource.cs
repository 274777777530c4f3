using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Common interface for one or more gameworld command sources.
    /// </summary>
    public interface IGameworldCommandSource
    {
        /// <summary>
        /// Gets all gameworld commands.
        /// </summary>
        IEnumerable<IGameworldCommand> GameworldCommands { get; }
    }
}
