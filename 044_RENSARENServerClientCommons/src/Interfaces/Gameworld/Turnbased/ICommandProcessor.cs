using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// This interface represents a service for processing commands.
    /// </summary>
    public interface ICommandProcessor
    {
        /// <summary>
        /// Starts something.
        /// </summary>
        void Start();  

        /// <summary>
        /// Executes a list of commands.
        /// </summary>
        /// <param name="commands">A list of commands.</param>
        void Execute(IEnumerable<ICommand> commands);
    }
}
