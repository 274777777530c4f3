/*
 * Stops and restarts time for the visualization.
 */
namespace RENSAREN.Client.Interfaces.Visualization
{
    public interface ITimeManager
    {
        void StopTime();
        void RestartTime();
    }
}
