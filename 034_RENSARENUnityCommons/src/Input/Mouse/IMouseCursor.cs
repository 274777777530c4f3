/*
 * Supplies the cursor's screen position as a Vector2D.
 */
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public interface IMouseCursor
    {
        Vector2D GetScreenPosition();
    }
}
