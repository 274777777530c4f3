using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Marker interface indicating that the final interface contains all the parts: generated skeleton class,
    /// events, impl.
    /// </summary>
    public interface IAccountCommunicationObject : IAccountCommunicationObjectSkeleton, IAccountCommunicationObjectImpl, __IAccountCommunicationObjectAPEvents, IAccountCommunicationObjectEvents
    {
    }
}
