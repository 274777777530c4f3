/*
 * Creates inventory responses typed as the IInventoryResponseForServerImpl facade.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IInventoryResponseForServerUserFactory
    {
        IInventoryResponseForServerImpl CreateInventoryResponseForServer();
    }
}
