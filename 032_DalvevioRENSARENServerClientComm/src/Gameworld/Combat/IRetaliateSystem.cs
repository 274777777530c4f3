using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    /// <summary>
    /// Lets attacked entities retaliate.
    /// </summary>
    public interface IRetaliateSystem : IEventListener<BeingAttackedEvent>, IEventListener<SimulationCommandExecutedEvent>
    {
    }
}
