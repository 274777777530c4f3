/*
 * Normalize divides each component by the length. ProjectOnto scales projectTo by
 * (self·projectTo)/|projectTo|², so (2,3,0) onto (5,0,0) gives (10/25)·(5,0,0) = (2,0,0).
 */
using System;

namespace RENSAREN.Core.Compatibility.Math
{
	public static class Vector3DExtensions
	{
		public static Vector3D Normalize(this Vector3D self)
		{
		    var length = self.Abs();
			return new Vector3D(self.X / length, self.Y / length, self.Z / length);
		}

        public static Vector3D ProjectOnto(this Vector3D self, Vector3D projectTo)
        {
            var dotProduct = Vector3D.DotProduct(projectTo, self);
            var denominator = projectTo.SquaredAbs();

            return (dotProduct / denominator) * projectTo;
        }
    }
}
