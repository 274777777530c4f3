/*
 * Reports the hardware mouse position from Unity's legacy Input.mousePosition in screen pixels,
 * origin bottom-left, z dropped.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class MouseCursor : IMouseCursor
    {
        public RENSAREN.Core.Compatibility.Math.Vector2D GetScreenPosition()
        {
            return new RENSAREN.Core.Compatibility.Math.Vector2D(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y);
        }
    }
}
