using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Health
{
    /// <summary>
    /// Turns health state changes into death markers and death events.
    /// </summary>
    public interface IHealthSystem : IEventListener<SkillWasExecutedEvent>, IEventListener<StateChangeEvent>
    {
    }
}
