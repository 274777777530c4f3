/*
 * Immutable pair of ints with vector arithmetic, where the pair (int.MinValue, int.MinValue) marks
 * an invalid vector. Equality, == and != all compare X, Y and the InValid flag derived from them,
 * and hashing mixes the same three values. Equals(object) also accepts a boxed
 * SerializableIntVector2 by converting it first. Lengths, normalizations and products come back as
 * floats or Vector2D.
 */
using System;
using RENSAREN.Core.Compatibility.Serialization;

namespace RENSAREN.Core.Compatibility.Math
{
    public struct IntVector2D : IEquatable<IntVector2D>
	{
		public static IntVector2D InvalidVector = new IntVector2D (int.MinValue, int.MinValue);

		/// <summary>
		/// True only when both components are int.MinValue, as in InvalidVector; (int.MinValue, 0)
		/// counts as valid.
		/// </summary>
		public bool InValid
		{
			get
			{
				return Y == int.MinValue && X == int.MinValue;
			}
		}

		public readonly int Y;
		public readonly int X;

		public IntVector2D(int x, int y) : this()
		{
			X = x;
			Y = y;
		}

		public bool Equals(IntVector2D other)
		{
			return Compare(this, other);
		}

		public float Abs()
		{
			// Squares and sums in int before taking the square root, e.g. (3,4) gives sqrt(25) =
			// 5.
			return (float)System.Math.Sqrt((this.X * this.X) + (this.Y * this.Y));
		}

		public int SquaredAbs()
		{
			return (this.X * this.X) + (this.Y * this.Y);
		}

		public override string ToString()
		{
			// The 00 format pads to two digits, so (3,-4) prints as (03,-04).
			return string.Format("({0:00},{1:00})", X, Y);
		}

		public Vector2D Normalize()
		{
			// Divides each component by the length, so (3,4) gives (0.6, 0.8).
			var n = Abs();
			return new Vector2D(
				this.X / n,
				this.Y / n
			);
		}

        public IntVector2D NormalizeToIntVector2D()
        {
            // Each nonzero component becomes its sign times the ceiling of a magnitude in (0,1],
            // which is 1. So (3,4) gives (1,1) and (-3,0) gives (-1,0).
            var n = Abs();
            return new IntVector2D(
                (int)(System.Math.Sign(this.X) * System.Math.Ceiling(System.Math.Abs(this.X / n))),
                (int)(System.Math.Sign(this.Y) * System.Math.Ceiling(System.Math.Abs(this.Y / n)))
            );
        }

		#region Unboxing
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			// Matches the exact runtime type. A SerializableIntVector2 is converted through its
			// implicit operator, so only its X and Y decide, and any other type gives false.
			var type = obj.GetType();

			if (type == typeof(IntVector2D))
			{
				return Equals((IntVector2D) obj);
			}
			if (type == typeof(SerializableIntVector2))
			{
				return Equals((IntVector2D) (SerializableIntVector2) obj);
			}

			return false;
		}
		#endregion
		public static bool operator ==(IntVector2D left, IntVector2D right)
		{
			return Compare(left, right);
		}

		public static bool operator !=(IntVector2D left, IntVector2D right)
		{
			return !Compare(left, right);
		}

		private static bool Compare(IntVector2D left, IntVector2D right)
		{
			return left.InValid == right.InValid && left.X == right.X && left.Y == right.Y;
		}

		public override int GetHashCode()
		{
            unchecked
            {
                // Multiply-and-XOR mix in unchecked arithmetic, so overflow wraps; every input
                // comes from X and Y, so equal vectors hash alike.
                var hashCode = InValid.GetHashCode() * 397;
                hashCode = hashCode ^ (X.GetHashCode() * 397);
                hashCode = hashCode ^ Y.GetHashCode();
                return hashCode;
            }
		}

		public static IntVector2D operator +(IntVector2D left, IntVector2D right)
		{
			return new IntVector2D(left.X + right.X, left.Y + right.Y);
		}

		public static IntVector2D operator -(IntVector2D left, IntVector2D right)
		{
			return new IntVector2D(left.X - right.X, left.Y - right.Y);
		}

		public static float DotProduct(IntVector2D left, IntVector2D right)
		{
			// Computed in int and then widened to float, e.g. (1,2)·(3,4) = 11.
			return left.X * right.X + left.Y * right.Y;
		}

		public static float CrossProduct(IntVector2D left, IntVector2D right)
		{
			// X1·Y2 - Y1·X2, as for Vector2D: positive when right lies counterclockwise of left.
			return left.X * right.Y - left.Y * right.X;
		}

		public static IntVector2D operator *(IntVector2D left, int factor)
		{
			return new IntVector2D(left.X * factor, left.Y * factor);
		}

		public static IntVector2D operator *(int factor, IntVector2D right)
		{
			return new IntVector2D(right.X * factor, right.Y * factor);
		}

		public static IntVector2D operator /(IntVector2D left, int factor)
		{
			// Integer division truncates toward zero, so (7,-7)/2 gives (3,-3); a factor of 0
			// throws DivideByZeroException.
			return new IntVector2D(left.X / factor, left.Y / factor);
		}

		public static IntVector2D operator -(IntVector2D left)
		{
			return new IntVector2D(-left.X, -left.Y);
		}

		public static IntVector2D Zero { get { return new IntVector2D(0, 0); } }
		public static IntVector2D Right { get { return new IntVector2D(1, 0); } }
		public static IntVector2D One { get { return new IntVector2D(1, 1); } }
		public static IntVector2D Up { get { return new IntVector2D(0, 1); } }

        public static int SquaredAbs(IntVector2D a, IntVector2D b)
        {
            // Squared distance between two points, e.g. (1,1) and (4,5) give 9 + 16 = 25.
            var diffX = a.X - b.X;
            var diffY = a.Y - b.Y;
            return diffX * diffX + diffY * diffY;
        }
    }
}
