using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Published after the GameworldInstance was disposed, cleared or reloaded.
    /// The reason might be: A new level is laoded in a multiplayer environment 
    /// or a battle just ended
    /// </summary>
    public class GameworldInstanceDisposedEvent: IEvent
    {
    }
}
