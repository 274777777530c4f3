using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Overwatch
{
    /// <summary>
    /// Lets entities on overwatch react to movement, turn by turn.
    /// </summary>
    public interface IOverwatchSystem : IEventListener<MovingEvent>, IEventListener<TurnPhaseChangedEvent>
    {
    }
}
