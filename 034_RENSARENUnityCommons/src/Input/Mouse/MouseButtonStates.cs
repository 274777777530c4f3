/*
 * Two button states; Up is zero and so the default.
 */
namespace RENSAREN.UnityCommons.Input.Mouse
{
    public enum MouseButtonStates
    {
        Up,
        Down
    }
}
