/*
 * Adds a Copy extension that builds a new Quaternion from the x, y, z and w components of the
 * given one.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.Extensions
{
    public static class QuaternionExtensions
    {
        public static Quaternion Copy(this Quaternion self)
        {
            return new Quaternion(self.x, self.y, self.z, self.w);
        }
    }
}
