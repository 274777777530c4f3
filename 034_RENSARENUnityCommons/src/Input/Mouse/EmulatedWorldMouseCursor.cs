/*
 * Holds a code-driven cursor confined to a square of half-width MaxCursorDistFromCenter around the
 * midpoint of the ExtendX and ExtendZ ranges. SetPosition places it and MoveX/MoveY shift it, each
 * clamping to that square, and Position and GetScreenPosition report it with z at 0.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Mouse
{
    public class EmulatedWorldMouseCursor : IMouseCursor
    {
        public Vector3 Position
        {
          get { return new Vector3(X, Y, 0); }
        }


        public float X { get; private set; }
        public float Y { get; private set; }

        public Vector2 ExtendX { get; set; }

        public Vector2 ExtendZ { get; set; }

        public float MaxCursorDistFromCenter { get; set; }

        public RENSAREN.Core.Compatibility.Math.Vector2D GetScreenPosition()
        {
            return new RENSAREN.Core.Compatibility.Math.Vector2D(Position.x, Position.y);
        }

        public void SetPosition(Vector3 position)
        {
            // E.g. ExtendX (0, 100), ExtendZ (0, 50), MaxCursorDistFromCenter 20: center (50, 25),
            // so x stays in [30, 70] and y in [5, 45]; with the default distance 0 the cursor sits
            // at the center.
            var extendCenter = new Vector3((this.ExtendX.x + this.ExtendX.y) / 2, (this.ExtendZ.x + this.ExtendZ.y) / 2, 0);
            X = Mathf.Clamp(position.x, extendCenter.x - this.MaxCursorDistFromCenter, extendCenter.x + this.MaxCursorDistFromCenter);
            Y = Mathf.Clamp(position.y, extendCenter.y - this.MaxCursorDistFromCenter, extendCenter.y + this.MaxCursorDistFromCenter);
        }

        public void MoveX(float value)
        {
            var extendCenterX = (this.ExtendX.x + this.ExtendX.y) / 2;
            X = Mathf.Clamp(X + value, extendCenterX - this.MaxCursorDistFromCenter, extendCenterX + this.MaxCursorDistFromCenter);
        }

        public void MoveY(float value)
        {
            var extendCenterZ = (this.ExtendZ.x + this.ExtendZ.y) / 2;
            Y = Mathf.Clamp(Y + value, extendCenterZ - this.MaxCursorDistFromCenter, extendCenterZ + this.MaxCursorDistFromCenter);
        }
    }
}
