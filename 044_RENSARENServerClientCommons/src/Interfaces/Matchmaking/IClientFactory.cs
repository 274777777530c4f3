namespace RENSAREN.ServerClientCommons.Interfaces.Matchmaking
{
    /// <summary>
    /// The <see cref="IClientFactory"/> is used to create different types of clients
    /// independant of the search request.
    /// Implementing this interface allows for different client types to be initialised.
    /// </summary>
    public interface IClientFactory
    {
        /// <summary>
        /// Adds a new virtual client to a <see cref="IMatch"/>
        /// </summary>
        /// <param name="player">The AI controlled player.</param>
        void AddClient(AIControlledPlayer player);

        /// <summary>
        /// Adds a new human client to a <see cref="IMatch"/>
        /// </summary>
        /// <param name="player">The human player.</param>
        void AddClient(HumanPlayer player);
    }
}
