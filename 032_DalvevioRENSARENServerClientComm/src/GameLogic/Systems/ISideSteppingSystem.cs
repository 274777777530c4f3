using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    /// <summary>
    /// Lets entities side-step as the turn phases change.
    /// </summary>
    public interface ISideSteppingSystem : IGameworldSystem, IEventListener<TurnPhaseChangedEvent>
    {
    }
}
