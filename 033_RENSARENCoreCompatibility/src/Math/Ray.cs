/*
 * Stores the normalized direction as a normal and its dot product with the position.
 * DistanceFromPosition then returns normal·point − Distance, which is zero for that position and
 * signed elsewhere.
 */
using System;

namespace RENSAREN.Core.Compatibility.Math 
{
	public class Ray 
	{
		public Vector2D Normal { get; private set; }
		public float Distance { get; private set; }

		public Ray(Vector2D position, Vector2D direction) 
		{
			Normal = Vector2D.Normalized(direction);
			Distance = Vector2D.DotProduct(Normal, position);
		}

		public float DistanceFromPosition(Vector2D point) 
		{
			return Vector2D.DotProduct(Normal, point) - Distance;
		}
	}
}
