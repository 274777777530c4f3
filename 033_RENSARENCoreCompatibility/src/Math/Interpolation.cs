using System;

namespace RENSAREN.Core.Compatibility.Math
{
    public static class Interpolation
    {
        /// <summary>
        /// Bezier Point
        ///
        /// hook to bezier interpolation formula
        /// http://en.wikipedia.org/wiki/B%C3%A9zier_curve
        ///
		/// how to multiply Vectors3
		/// http://gamedev.stackexchange.com/questions/28395/rotating-vector3-by-a-quaternion
        /// </summary>
        /// <param name="p0">Point 0 (StartPoint)</param>
        /// <param name="p1">Point 1 (ControlPoint)</param>
        /// <param name="p2">Point 2 (EndPoint(</param>
        /// <param name="t">improvement step</param>
        public static Vector3D BezierPoint(Vector3D p0, Vector3D p1, Vector3D p2, float t)
        {
            // Quadratic Bezier: t = 0 gives p0, t = 1 gives p2, t = 0.5 gives 0.25 p0 + 0.5 p1 +
            // 0.25 p2.
            return (float)System.Math.Pow(1 - t, 2) * p0
                + 2 * (1 - t) * t * p1
                + t * t * p2;
        }
    }
}
