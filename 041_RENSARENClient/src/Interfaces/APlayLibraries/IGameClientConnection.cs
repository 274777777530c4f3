using PrilaVik.Generated.Intern.Client;

using RENSAREN.Core.Compability.Interfaces.Communication;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Marker interface indicating that the final interface contains all the parts: generated skeleton class,
    /// events, impl. The connection also carries the heart beat between client and server.
    /// </summary>
    public interface IGameClientConnection : IAnClientConnection, IGameClientConnectionSkeleton, IGameClientConnectionImpl, __IGameClientConnectionAPEvents, IGameClientConnectionEvents, IHeartBeatCommunicator
    {
    }
}
