using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IAnClientConnectionSkeleton : IAnClientConnectionImpl, __IAnClientConnectionAPEvents, IAnClientConnectionEvents
    {
        // public members of the generated __IAnClientConnectionAPEvents
        void setAnClientConnectionObject(__IAnClientConnectionAPImpl impl);
    }
}
