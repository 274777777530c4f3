/*
 * Event-interested game world system that applies the starting day-night state when asked.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public interface IDayNightCycleSystem : IGameworldSystem, IEventSystemInterest
    {
        void ApplyInitialDayNightCycle();
    }
}
