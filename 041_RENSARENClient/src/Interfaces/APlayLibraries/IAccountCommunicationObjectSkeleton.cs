using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IAccountCommunicationObjectSkeleton : IAccountCommunicationObjectImpl, __IAccountCommunicationObjectAPEvents, IAccountCommunicationObjectEvents
    {
        // public members of the generated __IAccountCommunicationObjectAPEvents
        void setAccountCommunicationObjectObject(__IAccountCommunicationObjectAPImpl impl);
    }
}
