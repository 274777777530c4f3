/*
 * Exposes one finger's current position and movement delta, along with flags for whether input
 * began or ended and whether the gesture has qualified.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface IOneFingerGestureMetrics
    {
        Vector2D CurrentPosition { get; }
        Vector2D MovementDelta { get; }

        bool HasQualified { get; }
        bool InputBegun { get; }
        bool InputEnded { get; }
    }
}
