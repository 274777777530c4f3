/*
 * Exposes the hour, 0 to 24, by which Lookup sorts and selects snapshots.
 */
namespace RENSAREN.Content.DayNightCycle {
    public interface IDayNightCycleSnapshot {
        float Daytime { get; }
    }
}
