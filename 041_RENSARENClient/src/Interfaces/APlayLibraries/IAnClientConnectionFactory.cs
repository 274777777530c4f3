/*
 * Returns IAnClientConnection, unlike the user factory's IAnClientConnectionImpl facade.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IAnClientConnectionFactory
    {
        IAnClientConnection CreateAnClientConnection();
    }
}
