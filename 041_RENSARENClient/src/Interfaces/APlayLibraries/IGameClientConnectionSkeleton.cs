using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IGameClientConnectionSkeleton : IAnClientConnectionSkeleton, IGameClientConnectionImpl, IAnClientConnectionImpl, __IGameClientConnectionAPEvents, __IAnClientConnectionAPEvents, IGameClientConnectionEvents, IAnClientConnectionEvents
    {
        // public members of the generated __IGameClientConnectionAPEvents
        void setGameClientConnectionObject(__IGameClientConnectionAPImpl impl);
    }
}
