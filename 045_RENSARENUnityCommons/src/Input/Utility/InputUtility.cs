/*
 * Implements IInputUtility as a thin wrapper over UnityEngine.Input and UnityEngine.Screen, so
 * controllers query buttons, keys, touches, the wheel and the pointer without calling Unity
 * directly. The button and key press and release queries are edge checks: each is true only in the
 * frame the change happens.
 */
namespace RENSAREN.UnityCommons.Input.Utility
{
    public class InputUtility : Interfaces.Input.Utility.IInputUtility
    {
        #region IInputUtility Members

        public System.Collections.Generic.IEnumerable<RENSAREN.UnityCommons.Interfaces.Input.Utility.TouchData>
            CurrentTouches
        {
            get
            {
                // This is an iterator, so Unity's touch array is read when enumeration starts
                // rather than when the property is read, and each new enumeration reads it again.
                var touches = UnityEngine.Input.touches;

                for(int i = 0; i < touches.Length; i++)
                {
                    var touch = touches[i];
                    yield return new RENSAREN.UnityCommons.Interfaces.Input.Utility.TouchData(touch);
                }
            }
        }

        public float MouseWheelAmount
        {
            // Returns 0 when the wheel did not move this frame. The sign gives the scroll
            // direction.
            get { return UnityEngine.Input.GetAxis("Mouse ScrollWheel"); }
        }

        public float ConvertInchToPixels(float inch)
        {
            // For example, 0.5 inch at 320 dpi gives 160 pixels. Unity reports a dpi of 0 when it
            // cannot determine one, which makes the result 0.
            return inch*UnityEngine.Screen.dpi;
        }

        public bool IsMouseButtonReleased(int buttonIndex)
        {
            return UnityEngine.Input.GetMouseButtonUp(buttonIndex);
        }

        public bool IsMouseButtonPressed(int buttonIndex)
        {
            return UnityEngine.Input.GetMouseButtonDown(buttonIndex);
        }

        public Vector2D MousePosition
        {
            get
            {
                // The z component of Unity's mouse position is dropped; only screen x and y are
                // kept.
                return new Vector2D(
                    UnityEngine.Input.mousePosition.x,
                    UnityEngine.Input.mousePosition.y);
            }
        }

        public bool IsKeyPressed(UnityEngine.KeyCode keyCode)
        {
            return UnityEngine.Input.GetKeyDown(keyCode);
        }

        public bool IsKeyReleased(UnityEngine.KeyCode keyCode)
        {
            return UnityEngine.Input.GetKeyUp(keyCode);
        }

        #endregion
    }
}
