/*
 * Game world system for carried bodies; it takes a carrier and returns the entity removed from it.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public interface ICarryBodySystem : IGameworldSystem
    {
        Entity RemoveCarriedEntity(Entity source);
    }
}
