namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Interface for commands that are executed within the gameworld.
    /// </summary>
    public interface ICommand : IBasicCommand
    {
        /// <summary>
        /// executes this logic command and manipulates the gameworld respectivly
        /// </summary>
        /// <param name="context">the gameworld instance that provides access to relevant gameworld data.</param>
        void Execute ( ICommandContext context);
        
        /// <summary>
        /// detects which insane step was performed when enumeration has not been completed. Otherwise Console.WriteLine and StackTrace reveal no information.
        /// </summary>
        string ReasonForInsanity { get;  }
        
        /// <summary>
        /// Checks the sanity of the command. 
        /// Is not started when the command was incomplete in the first place.
        /// </summary>
        bool IsSane( ICommandContext context );
    }
}
