using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased
{
    /// <summary>
    /// Represents the turn context data that can be used at salve level for scripted purposes.
    /// </summary>
    public interface ITurnSlotContext
    {
        /// <summary>
        /// Gets the predefined commands.
        /// </summary>
        IPredefinedCommands PredefinedCommands { get; }

        /// <summary>
        /// Flags that the execution on current command is finished and the next command can be processed.
        /// </summary>
        void NextCommand();
    }
}
