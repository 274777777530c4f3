/*
 * Converts between Unity vectors and the math library's Vector2D, Vector3D and IntVector2D.
 * Two-dimensional values map to the horizontal XZ plane: 2D X becomes world x and 2D Y becomes
 * world z, while world y is set to zero or dropped.
 */
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public static class VectorExtensions
    {
        #region extension methods
        public static Vector3 ToVector3(this Vector3D vector3D)
        {
            return new Vector3(vector3D.X, vector3D.Y, vector3D.Z);
        }

        public static Vector3 ToVector3(this Vector2D vector2D)
        {
            return new Vector3(vector2D.X, 0f, vector2D.Y);
        }

        public static Vector2 ToVector2(this Vector2D vector2D)
        {
            return new Vector2(vector2D.X, vector2D.Y);
        }

        public static Vector3 ToXZ(this Vector3 vector)
        {
            return new Vector3(vector.x, 0f, vector.z);
        }

        public static Vector2D ToVector2D(this Vector3 vector)
        {
            return new Vector2D(vector.x, vector.z);
        }

        public static Vector2D ToVector2D(this Vector4 vector)
        {
            // Uses x and z, like the Vector3 overload; y and w are ignored.
            return new Vector2D(vector.x, vector.z);
        }

        public static Vector3D ToVector3D(this Vector3 vector)
        {
            return new Vector3D(vector.x, vector.y, vector.z);
        }

        public static IntVector2D ToIntVector2D(this Vector2 vector)
        {
            // The int casts truncate toward zero, so (1.7, -1.7) becomes (1, -1).
            return new IntVector2D((int)vector.x, (int)vector.y);
        }

        public static IntVector2D ToIntVector2D_XZ(this Vector3 vector)
        {
            return new IntVector2D((int)vector.x, (int)vector.z);
        }

        public static IntVector2D ToIntVector2D_XZ(this Vector3D vector3D)
        {
            // This overload rounds instead of truncating, so X 1.7 gives 2 and -1.7 gives -2,
            // unlike the Vector3 overload above.
            return new IntVector2D(Mathf.RoundToInt(vector3D.X), Mathf.RoundToInt(vector3D.Z));
        }

        public static Vector2D ToVector2D_XZ(this Vector3D vector3D)
        {
            return new Vector2D(vector3D.X, vector3D.Z);
        }
        #endregion
    }
}
