/*
 * Returns the day-night cycle definition for a given float time of day.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData
{
    public interface IDayNightCycleData
    {
        DayNightCycleDefinition GetForTime(float timeOfDay);
    }
}
