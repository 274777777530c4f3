using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.ScriptedMissions;
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// Represents a collection consisting of scripted command data for one turn.
    /// </summary>
    public interface IPredefinedCommands : IEnumerable<IScriptedCommandData>
    {
        /// <summary>
        /// Adds a scripted command to the collection.
        /// </summary>
        /// <param name="command">The scripted command that should be added.</param>
        void Add(IScriptedCommandData command);

        /// <summary>
        /// Removes a scripted command.
        /// </summary>
        void Pop();

        /// <summary>
        /// Triggers the scripted command execution.
        /// </summary>
        void Trigger();

        /// <summary>
        /// Indicates whether all commands are ready to be executed.
        /// </summary>
        bool IsReady { get;}
    }
}
