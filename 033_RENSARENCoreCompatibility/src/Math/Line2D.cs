/*
 * A line through Near and Far with a unit Direction. Points are classified by the sign of a cross
 * product, and two lines are intersected by solving their parametric equations.
 */
using System;

namespace RENSAREN.Core.Compatibility.Math
{
	public struct Line2D
	{
		public Vector2D Near { get; set; }
		public Vector2D Far { get; set; }

		public Vector2D Direction
		{
			get;
			set;
		}

		public Line2D(Vector2D near, Vector2D far) : this()
		{
			Near = near;
			Far = far;
			Direction = (far - near).Normalize();
		}

		/// <summary>
		/// Far is start plus the raw direction, so Far - Near keeps the given length while
		/// Direction is normalized.
		/// </summary>
		public static Line2D CreateFrom(Vector2D start, Vector2D direction)
		{
			return new Line2D
			{
			   Direction = direction.Normalize(),
			   Near = start,
			   Far = start + direction,
			};
		}

		public bool IsLineBelow(IntVector2D point)
		{
			return CalculateRelativeSlope(point) > 0;
		}

		public bool IsLineBelowOrIntersecting(IntVector2D point)
		{
			return CalculateRelativeSlope(point) >= 0;
		}

		public bool IsLineAbove(IntVector2D point)
		{
			return CalculateRelativeSlope(point) < 0;
		}

		public bool IsLineAboveOrIntersecting(IntVector2D point)
		{
			return CalculateRelativeSlope(point) <= 0;
		}

		public bool Intersects(IntVector2D point)
		{
			// The value scales with the length of Far - Near, so the distance tolerance is 0.001
			// divided by that length.
			return System.Math.Abs(CalculateRelativeSlope(point)) < 0.001f;
		}

		public bool IntersectionWith(Line2D other, out Vector2D intersection)
		{
			// t solves Near + Direction·t = other.Near + other.Direction·s and is measured along
			// the unit Direction; parallel directions make the denominator zero. E.g. Near (0,0),
			// Direction (1,0) against (1,-1), (0,1) gives t = 1 and point (1,0).
			var t = ((other.Near.Y - Near.Y) * other.Direction.X - (other.Near.X - Near.X) * other.Direction.Y) /
				    (other.Direction.X * Direction.Y - other.Direction.Y * Direction.X);

			var s = ((other.Near.Y - Near.Y) * Direction.X - (other.Near.X - Near.X) * Direction.Y) /
					(other.Direction.X * Direction.Y - other.Direction.Y * Direction.X);

			intersection = Near + Direction * t;
			return !float.IsInfinity(t) && !float.IsInfinity(s);
		}

        /// <summary>
        /// Equals -(Far-Near)×(Far-point), so it is positive when the point lies left of the
        /// Near-to-Far direction. With Near (0,0) and Far (1,0), point (0,1) gives 1 (IsLineBelow)
        /// and (0,-1) gives -1 (IsLineAbove).
        /// </summary>
        private float CalculateRelativeSlope(IntVector2D point)
        {
            return (Far.Y - Near.Y) * (Far.X - point.X) - (Far.X - Near.X) * (Far.Y - point.Y);
        }

		private float CalculateRelativeSlope(Vector2D point)
		{
			return (Far.Y - Near.Y) * (Far.X - point.X) - (Far.X - Near.X) * (Far.Y - point.Y);
		}

		public bool IsLineAbove(Vector2D point)
		{
			return (Far.Y - Near.Y) * (Far.X - point.X) - (Far.X - Near.X) * (Far.Y - point.Y) < 0;
		}

		public bool IsLineBelow(Vector2D point)
		{
			return (Far.Y - Near.Y) * (Far.X - point.X) - (Far.X - Near.X) * (Far.Y - point.Y) > 0;
		}

		public override string ToString()
		{
			return string.Format("Line2D {0}-{1}", Far, Near);
		}
	}
}
