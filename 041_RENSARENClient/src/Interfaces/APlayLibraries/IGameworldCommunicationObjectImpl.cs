using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public facade for the generated __IGameworldCommunicationObjectAPImpl
    /// </summary>
    public interface IGameworldCommunicationObjectImpl
    {
        // public members of the generated __IGameworldCommunicationObjectAPImpl
        ulong APlayEntityId { get; }

        // public methods of the generated __IGameworldCommunicationObjectAPImpl
        bool RequiresInit();

        /// <summary>
        /// Sends the time left in the player's turn.
        /// </summary>
        void SendTurnTime(ulong playerId__, float timeLeft__);
    }
}
