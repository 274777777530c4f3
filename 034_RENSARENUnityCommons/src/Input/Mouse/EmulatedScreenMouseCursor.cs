/*
 * Holds a code-set cursor position, clamping x into ExtendX and y into ExtendZ, zeroing z, and
 * reporting x and y as the screen position.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class EmulatedScreenMouseCursor : IMouseCursor
    {
        public Vector3 Position { get; private set; }

        public Vector2 ExtendX { get; set; }

        public Vector2 ExtendZ { get; set; }

        public RENSAREN.Core.Compatibility.Math.Vector2D GetScreenPosition()
        {
            return new RENSAREN.Core.Compatibility.Math.Vector2D(Position.x, Position.y);
        }

        public void SetPosition(Vector3 position)
        {
            // Each Extend vector is read as (min, max); while both are left at zero, every
            // coordinate clamps to 0.
            Position = new Vector3(
                Mathf.Clamp(position.x, ExtendX.x, ExtendX.y),
                Mathf.Clamp(position.y, ExtendZ.x, ExtendZ.y),
                0f
            );
        }
    }
}
