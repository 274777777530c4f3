/*
 * Returns only the IAnClientConnectionImpl facade, not IAnClientConnection.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IAnClientConnectionUserFactory
    {
        IAnClientConnectionImpl CreateAnClientConnection();
    }
}
