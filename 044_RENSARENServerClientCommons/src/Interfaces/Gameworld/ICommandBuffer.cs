namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    /// <summary>
    /// Provides the ability to add commands to a command collection.
    /// </summary>
    public interface ICommandBuffer : ICommandSource, IGameworldCommandSource
    {
        /// <summary>
        /// Adds a logic command to this object.
        /// </summary>
        /// <param name="command">The logic command that is being added.</param>
        void AddCommand ( ICommand command );

        /// <summary>
        /// Adds a gameworld command to this object.
        /// </summary>
        /// <param name="command">The gameworld command that is being added.</param>
        void AddCommand ( IGameworldCommand command );

        /// <summary>
        /// Orders the commands so they are calculated in the right order.
        /// </summary>
        void BundleCommands ();
    }
}
