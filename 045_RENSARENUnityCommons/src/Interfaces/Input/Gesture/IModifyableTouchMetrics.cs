/*
 * Adds an id, plus update and disable operations, to read-only touch metrics.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface IModifyableTouchMetrics : ITouchMetrics
    {
        int Id { get; }
        void Update(Vector2D position);
        void Disable();
    }
}
