using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    /// <summary>
    /// Keeps the occupation of the tiles up to date; it works through the events it is registered for.
    /// </summary>
    public interface ITileOccupationSystem : IEventSystemInterest
    {
    }
}
