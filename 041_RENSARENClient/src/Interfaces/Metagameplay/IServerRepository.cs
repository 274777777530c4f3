/*
 * Requests the loadout and the inventory from the server, each as a promise.
 */
using Dalvevio.Core.Compatibility.Promises;

namespace RENSAREN.Client.Interfaces.Metagameplay
{
    public interface IServerRepository
    {
        IPromise<ILoadout> RequestLoadout();
        IPromise<IInventory> RequestInventory();
    }
}
