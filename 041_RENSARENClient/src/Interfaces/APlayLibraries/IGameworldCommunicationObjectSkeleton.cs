using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IGameworldCommunicationObjectSkeleton : IGameworldCommunicationObjectImpl, __IGameworldCommunicationObjectAPEvents, IGameworldCommunicationObjectEvents
    {
        // public members of the generated __IGameworldCommunicationObjectAPEvents
        void setGameworldCommunicationObjectObject(__IGameworldCommunicationObjectAPImpl impl);
    }
}
