/*
 * Tests whether a grid position lies inside a cone given by an origin, a direction vector and a
 * full opening angle in degrees.
 */
using RENSAREN.Core.Compatibility.Math;
using  RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class ConeEvaluator : IConeEvaluator
    {
        public bool IsInsideOfCone(IntVector2D origin, IntVector2D direction, float angle, IntVector2D position)
        {
            // The angle is clamped to between 0 and 360, and a position counts as inside when its
            // offset's angle to the direction is at most half the opening. Example: a 90° cone
            // along (1,0) includes an offset of (1,1) at 45°.
            angle = MathExtensions.Clamp(angle, 0f, 360f);

            float halfAngle = angle / 2f;

            IntVector2D v1 = position - origin;
            if (v1 == direction)
            {
                return true;
            }
            float angleBetween = GetAngle(v1, direction);
            return angleBetween >= 0 && angleBetween <= halfAngle;
        }

        private float RadToAngle(float rad)
        {
            return (rad * 180) / UnityEngine.Mathf.PI;
        }

        private float GetAngle(IntVector2D v1, IntVector2D v2)
        {
            var vec1 = v1.ToVector2D().Normalize();
            var vec2 = v2.ToVector2D().Normalize();
            // The dot product is clamped to between -1 and 1 so that rounding cannot push Acos
            // outside its domain.
            double dot = System.Math.Max(-1.0, System.Math.Min(1.0, (double)Vector2D.DotProduct(vec1, vec2)));
            return RadToAngle((float)System.Math.Acos(dot));
        }
    }
}
