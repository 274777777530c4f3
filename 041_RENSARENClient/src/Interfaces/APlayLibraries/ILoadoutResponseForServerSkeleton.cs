using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface ILoadoutResponseForServerSkeleton : ILoadoutResponseForServerImpl, __ILoadoutResponseForServerAPEvents
    {
        // public members of the generated __ILoadoutResponseForServerAPEvents
        void setLoadoutResponseForServerObject(__ILoadoutResponseForServerAPImpl impl);
    }
}
