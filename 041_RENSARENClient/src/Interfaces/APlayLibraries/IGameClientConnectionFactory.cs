/*
 * Returns IGameClientConnection, unlike the user factory's IGameClientConnectionImpl facade.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IGameClientConnectionFactory
    {
        IGameClientConnection CreateGameClientConnection();
    }
}
