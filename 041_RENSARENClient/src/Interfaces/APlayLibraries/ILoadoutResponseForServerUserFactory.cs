/*
 * Creates loadout responses typed as the ILoadoutResponseForServerImpl facade.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface ILoadoutResponseForServerUserFactory
    {
        ILoadoutResponseForServerImpl CreateLoadoutResponseForServer();
    }
}
