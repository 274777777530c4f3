using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health
{
    /// <summary>
    /// Handles what follows the death of an entity.
    /// </summary>
    public interface IDeathSystem : IGameworldSystem, IEventListener<EntityDiedEvent>
    {
    }
}
