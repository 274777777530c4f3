using System;

namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// Float vector in world space; Y is the height, so a grid position (x, y) lies at (x, 0, y)
	/// (IntVector2DExtensions.ToVector3D). Normalize and ProjectOnto are extensions
	/// (Vector3DExtensions).
	/// </summary>
	public struct Vector3D : IEquatable<Vector3D>
	{
		/// <summary>
		/// Marks "no position", like IntVector2D.InvalidVector; compares equal only to itself.
		/// </summary>
		public static readonly Vector3D InvalidVector = new Vector3D(float.MinValue, float.MinValue, float.MinValue);

		public readonly float X;
		public readonly float Y;
		public readonly float Z;

		public Vector3D(float x, float y, float z) : this()
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float Abs()
		{
			return (float)System.Math.Sqrt(SquaredAbs());
		}

		public float SquaredAbs()
		{
			return (X * X) + (Y * Y) + (Z * Z);
		}

		public static float DotProduct(Vector3D left, Vector3D right)
		{
			return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
		}

		public static Vector3D CrossProduct(Vector3D left, Vector3D right)
		{
			return new Vector3D(
				left.Y * right.Z - left.Z * right.Y,
				left.Z * right.X - left.X * right.Z,
				left.X * right.Y - left.Y * right.X);
		}

		/// <summary>
		/// The unsigned angle between both vectors in radians, from 0 to PI. A zero-length vector
		/// gives NaN.
		/// </summary>
		public static float AngleRad(Vector3D from, Vector3D to)
		{
			var cosine = DotProduct(from, to) / (from.Abs() * to.Abs());
			// Rounding can push the cosine of (anti)parallel vectors just past 1.
			return (float)System.Math.Acos(System.Math.Max(-1f, System.Math.Min(1f, cosine)));
		}

		/// <summary>
		/// AngleRad in degrees, from 0 to 180.
		/// </summary>
		public static float AngleGrad(Vector3D from, Vector3D to)
		{
			return (float)(AngleRad(from, to) * 180.0 / System.Math.PI);
		}

		public static Vector3D operator +(Vector3D left, Vector3D right)
		{
			return new Vector3D(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
		}

		public static Vector3D operator -(Vector3D left, Vector3D right)
		{
			return new Vector3D(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
		}

		public static Vector3D operator -(Vector3D vector)
		{
			return new Vector3D(-vector.X, -vector.Y, -vector.Z);
		}

		public static Vector3D operator *(Vector3D left, float factor)
		{
			return new Vector3D(left.X * factor, left.Y * factor, left.Z * factor);
		}

		public static Vector3D operator *(float factor, Vector3D right)
		{
			return new Vector3D(right.X * factor, right.Y * factor, right.Z * factor);
		}

		public static Vector3D operator /(Vector3D left, float factor)
		{
			return new Vector3D(left.X / factor, left.Y / factor, left.Z / factor);
		}

		public static bool operator ==(Vector3D left, Vector3D right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Vector3D left, Vector3D right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Exact comparison of all components, without tolerance.
		/// </summary>
		public bool Equals(Vector3D other)
		{
			return X == other.X && Y == other.Y && Z == other.Z;
		}

		public override bool Equals(object obj)
		{
			return obj is Vector3D && Equals((Vector3D)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = X.GetHashCode();
				hashCode = (hashCode * 397) ^ Y.GetHashCode();
				hashCode = (hashCode * 397) ^ Z.GetHashCode();
				return hashCode;
			}
		}

		public override string ToString()
		{
			return string.Format("({0},{1},{2})", X, Y, Z);
		}

		public static Vector3D Zero { get { return new Vector3D(0, 0, 0); } }
	}
}
