/*
 * Gives separate weights for treating a two-finger gesture as rotation or as zoom.
 */
namespace RENSAREN.UnityCommons.Interfaces.Input.Gesture
{
    public interface ITwoFingerGestureBalancer
    {
        float GetRotationWeight();
        float GetZoomWeight();
    }
}
