/*
 * Returns only the IGameClientConnectionImpl facade, not IGameClientConnection.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IGameClientConnectionUserFactory
    {
        IGameClientConnectionImpl CreateGameClientConnection();
    }
}
