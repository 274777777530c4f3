namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Interface for commands that manipulate the gameworld.
    /// </summary>
    public interface IGameworldCommand : IBasicCommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The command context.</param>
        void Execute ( ICommandContext context );
    }
}
