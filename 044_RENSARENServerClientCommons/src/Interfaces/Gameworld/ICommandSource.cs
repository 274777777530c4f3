using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Common interface for classes that provide logic commands.
    /// </summary>
    public interface ICommandSource
    {
        /// <summary>
        /// Returns an enumerable of all logic commands.
        /// </summary>
        IEnumerable<ICommand> AgentCommands { get; }
    }
}
