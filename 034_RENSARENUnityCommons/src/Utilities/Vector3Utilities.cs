/*
 * Lazily created singleton implementation of IVector3Utilities whose Slerp passes straight through
 * to Unity's Vector3.Slerp; the private constructor leaves Instance as the only way to get one.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Utilities
{
    public class Vector3Utilities : IVector3Utilities
    {
        private static Vector3Utilities sInstance;

        public static Vector3Utilities Instance
        {
            get { return sInstance ?? (sInstance = new Vector3Utilities()); }
        }

        private Vector3Utilities()
        {
            
        }

        public Vector3 Slerp(Vector3 from, Vector3 to, float t)
        {
            return Vector3.Slerp(from, to, t);
        }
    }
}
