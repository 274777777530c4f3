using System;

namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// Float vector on the ground plane, the counterpart of IntVector2D for world positions and
	/// directions. Normalize and the perpendiculars are extensions (Vector2DExtensions).
	/// </summary>
	public struct Vector2D : IEquatable<Vector2D>
	{
		public readonly float X;
		public readonly float Y;

		public Vector2D(float x, float y) : this()
		{
			X = x;
			Y = y;
		}

		public float Abs()
		{
			return (float)System.Math.Sqrt((X * X) + (Y * Y));
		}

		public float SquaredAbs()
		{
			return (X * X) + (Y * Y);
		}

		public static float DotProduct(Vector2D left, Vector2D right)
		{
			return left.X * right.X + left.Y * right.Y;
		}

		/// <summary>
		/// X1·Y2 - Y1·X2, the determinant of the two vectors: positive when right lies
		/// counterclockwise of left in a Y-up system, zero when they are parallel.
		/// </summary>
		public static float CrossProduct(Vector2D left, Vector2D right)
		{
			return left.X * right.Y - left.Y * right.X;
		}

		/// <summary>
		/// A zero-length vector stays Zero instead of turning into NaN components.
		/// </summary>
		public static Vector2D Normalized(Vector2D vector)
		{
			var length = vector.Abs();
			return length > 0f ? new Vector2D(vector.X / length, vector.Y / length) : Zero;
		}

		/// <summary>
		/// The unsigned angle between both vectors in radians, from 0 to PI; the vectors need not be
		/// normalized.
		/// </summary>
		public static float CalculateShortestAngle(Vector2D from, Vector2D to)
		{
			return (float)System.Math.Atan2(System.Math.Abs(CrossProduct(from, to)), DotProduct(from, to));
		}

		/// <summary>
		/// The angle in radians, from 0 up to 2·PI, by which from must turn in the given direction to
		/// point along to. Following RotationType, a positive cross product counts as clockwise.
		/// </summary>
		public static float CalculateAngle(Vector2D from, Vector2D to, RotationType rotationType)
		{
			var angle = System.Math.Atan2(rotationType.Direction * CrossProduct(from, to), DotProduct(from, to));
			if (angle < 0)
			{
				angle += 2 * System.Math.PI;
			}
			return (float)angle;
		}

		public static Vector2D operator +(Vector2D left, Vector2D right)
		{
			return new Vector2D(left.X + right.X, left.Y + right.Y);
		}

		public static Vector2D operator -(Vector2D left, Vector2D right)
		{
			return new Vector2D(left.X - right.X, left.Y - right.Y);
		}

		public static Vector2D operator -(Vector2D vector)
		{
			return new Vector2D(-vector.X, -vector.Y);
		}

		public static Vector2D operator *(Vector2D left, float factor)
		{
			return new Vector2D(left.X * factor, left.Y * factor);
		}

		public static Vector2D operator *(float factor, Vector2D right)
		{
			return new Vector2D(right.X * factor, right.Y * factor);
		}

		public static Vector2D operator /(Vector2D left, float factor)
		{
			// A zero factor gives infinite or NaN components, as float division does.
			return new Vector2D(left.X / factor, left.Y / factor);
		}

		public static bool operator ==(Vector2D left, Vector2D right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Vector2D left, Vector2D right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Exact comparison of both components, without tolerance.
		/// </summary>
		public bool Equals(Vector2D other)
		{
			return X == other.X && Y == other.Y;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector2D && Equals((Vector2D)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (X.GetHashCode() * 397) ^ Y.GetHashCode();
			}
		}

		public override string ToString()
		{
			return string.Format("({0},{1})", X, Y);
		}

		public static Vector2D Zero { get { return new Vector2D(0, 0); } }
		public static Vector2D One { get { return new Vector2D(1, 1); } }
		public static Vector2D Up { get { return new Vector2D(0, 1); } }
		public static Vector2D Down { get { return new Vector2D(0, -1); } }
		public static Vector2D Left { get { return new Vector2D(-1, 0); } }
		public static Vector2D Right { get { return new Vector2D(1, 0); } }
	}
}
