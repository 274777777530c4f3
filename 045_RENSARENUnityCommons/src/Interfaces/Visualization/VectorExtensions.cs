/*
 * Converts between the core two-component vector and Unity's vectors, mapping 2D X and Y onto the
 * 3D ground-plane X and Z, with Y as height.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.UnityCommons.Interfaces.Visualization
{
    public static class VectorExtensions
    {
        public static UnityEngine.Vector3 ToVector3(this Vector2D vector2D)
        {
            return new UnityEngine.Vector3(vector2D.X, 0, vector2D.Y);
        }

        /// <summary>
        /// Scales the planar part and places it at height offset: for example, (2, 3) with scale
        /// 0.5 and offset 1 gives (1, 1, 1.5).
        /// </summary>
        public static UnityEngine.Vector3 ToVector3(this Vector2D vector2D, float scale, float offset)
        {
            return new UnityEngine.Vector3(vector2D.X * scale, offset, vector2D.Y * scale);
        }

        public static Vector2D ToVector2D(this UnityEngine.Vector3 vector)
        {
            return new Vector2D(vector.x, vector.z);
        }

        public static Vector2D ToVector2D(this UnityEngine.Vector2 vector)
        {
            return new Vector2D(vector.x, vector.y);
        }
    }
}
