/*
 * Sets the day-night cycle to a time of day given as a float.
 */
namespace RENSAREN.UnityCommons.DayNightCycle {
    public interface IDayNightCycleController {
        void SetTimeOfDay(float timeOfDay);
    }
}
