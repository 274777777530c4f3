/*
 * Receives a new integer value for one status value id of a given entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Mission.ResourceLoading
{
    public interface IGameworldStatusValueObserverCollection
    {
        void UpdateStatusValue(Entity activeEntity, int statusValueId, int newValue);
    }
}
