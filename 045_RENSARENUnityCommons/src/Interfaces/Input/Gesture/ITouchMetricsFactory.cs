/*
 * Creates modifiable touch metrics from a starting position and a touch id.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface ITouchMetricsFactory
    {
        IModifyableTouchMetrics Create(Vector2D position, int id);
    }
}
