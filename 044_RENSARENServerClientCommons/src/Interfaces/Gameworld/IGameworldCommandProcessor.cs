using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Provides the ability to execute gameworld commands.
    /// </summary>
    public interface IGameworldCommandProcessor
    {
        /// <summary>
        /// Executes gameworld commands.
        /// </summary>
        /// <param name="gameworldCommands">The gameworld comments to execute.</param>
        void Execute ( IEnumerable<IGameworldCommand> gameworldCommands );
    }
}
