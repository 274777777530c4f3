using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Marker interface indicating that the final interface contains all the parts: generated skeleton class,
    /// events, impl.
    /// </summary>
    public interface IGameClientConnection : IAnClientConnection, IGameClientConnectionSkeleton, IGameClientConnectionImpl, __IGameClientConnectionAPEvents, IGameClientConnectionEvents
    {
    }
}
