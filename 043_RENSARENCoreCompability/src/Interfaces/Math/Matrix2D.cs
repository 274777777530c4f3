/*
 * A 2x2 float matrix kept as two row vectors, with factories for shear, rotation, scale and
 * identity, products with vectors, scalars and other matrices, and transpose, determinant and
 * inverse built on them. Every operation returns a new Matrix2D and leaves its operands unchanged.
 * RotationType pairs a direction sign with two shared instances.
 */
using System;

namespace RENSAREN.Core.Compability.Interfaces.Math
{
    public struct Matrix2D : IEquatable<Matrix2D>
    {
        /// <summary>
        /// Row-major: mValues[0] is the first row. A default-constructed struct leaves this null,
        /// so indexing members then throw NullReferenceException.
        /// </summary>
        private readonly Vector2D[] mValues;

        /// <summary>
        /// Takes the first four entries in row order, so {a, b, c, d} becomes rows (a, b) and (c,
        /// d); extra entries are ignored and fewer throw IndexOutOfRangeException.
        /// </summary>
        public Matrix2D(float[] values)
        {
            this.mValues = new Vector2D[]
                               {
                                   new Vector2D(values[0], values[1]), new Vector2D(values[2], values[3]),
                               };
        }

        /// <summary>
        /// Keeps the caller's array itself, so later writes to it change this matrix.
        /// </summary>
        public Matrix2D(Vector2D[] values)
        {
            this.mValues = values;
        }

        /// <summary>
        /// Each result component pairs one row with rhs, treating rhs as a column vector on the
        /// right.
        /// </summary>
        public static Vector2D operator *(Matrix2D lhs, Vector2D rhs)
        {
            return new Vector2D(
                Vector2D.DotProduct(lhs.mValues[0], rhs),
                Vector2D.DotProduct(lhs.mValues[1], rhs));
        }

        /// <summary>
        /// Row-by-column product lhs·rhs, so order matters; entry (0,1) is lhs row 0 against rhs
        /// column 1.
        /// </summary>
        public static Matrix2D operator *(Matrix2D lhs, Matrix2D rhs)
        {
            return new Matrix2D(
                new[]
                    {
                        ((lhs.mValues[0].X) * (rhs.mValues[0].X)) + ((lhs.mValues[0].Y) * (rhs.mValues[1].X)),
                        ((lhs.mValues[0].X) * (rhs.mValues[0].Y)) + ((lhs.mValues[0].Y) * (rhs.mValues[1].Y)),
                        ((lhs.mValues[1].X) * (rhs.mValues[0].X)) + ((lhs.mValues[1].Y) * (rhs.mValues[1].X)),
                        ((lhs.mValues[1].X) * (rhs.mValues[0].Y)) + ((lhs.mValues[1].Y) * (rhs.mValues[1].Y))
                    });
        }

        public static Matrix2D operator *(Matrix2D lhs, Single rhs)
        {
            return new Matrix2D(new[] { lhs.mValues[0] * rhs, lhs.mValues[1] * rhs });
        }

        public Vector2D GetRow(Int32 index)
        {
            return this.mValues[index];
        }

        public Vector2D GetColumn(Int32 index)
        {
            // Any index other than 0 returns the second column.
            return index == 0 ? new Vector2D(mValues[0].X, mValues[1].X) : new Vector2D(mValues[0].Y, mValues[1].Y);
        }

        public static Matrix2D ShearMatrix(Vector2D shearing)
        {
            return new Matrix2D(new[] { 1f, shearing.X, shearing.Y, 1f });
        }

        public static Matrix2D RotationMatrix(Single radians)
        {
            // Rows (cos, -sin) and (sin, cos): times the column (1, 0) at π/2 this gives about (0,
            // 1).
            return new Matrix2D(
                new[]
                    {
                        (Single)System.Math.Cos(radians), (Single)(-System.Math.Sin(radians)), (Single)System.Math.Sin(radians),
                        (Single)System.Math.Cos(radians)
                    });
        }

        public static Matrix2D ScaleMatrix(Vector2D vector)
        {
            return new Matrix2D(new[] { vector.X, 0f, 0f, vector.Y });
        }

        public static Matrix2D UnitMatrix
        {
            get
            {
                return new Matrix2D(new[] { 1f, 0f, 0f, 1f });
            }
        }

        public Matrix2D Transpose()
        {
            return new Matrix2D(new[]
            {
                new Vector2D(mValues[0].X, mValues[1].X),
                new Vector2D(mValues[0].Y, mValues[1].Y),
            }
                );
        }

        public Single Determinant()
        {
            return Vector2D.CrossProduct(mValues[0], mValues[1]);
        }

        public Matrix2D Inverse()
        {
            Single determinant = Determinant();

            // Adjugate scaled by 1/determinant. Float division does not throw, so a zero
            // determinant yields infinite or NaN entries.
            return new Matrix2D(new[] { mValues[1].Y, -mValues[0].Y, -mValues[1].X, mValues[0].X }) * (1f / determinant);
        }

        public Boolean Equals(Matrix2D other)
        {
            return this.mValues[0].Equals(other.mValues[0]) && this.mValues[1].Equals(other.mValues[1]);
        }

        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only a boxed Matrix2D can be equal.
            if (obj.GetType() != typeof(Matrix2D)) return false;
            return this.Equals((Matrix2D)obj);
        }

        public override Int32 GetHashCode()
        {
            // Unchecked lets the multiply by 397 wrap on overflow; null storage hashes to 0.
            return this.mValues != null ? unchecked((this.mValues[0].GetHashCode() * 397) ^ this.mValues[1].GetHashCode()) : 0;
        }
    }

    public class RotationType
    {
        public Int32 Direction { get; set; }

        /// <summary>
        /// Being private, only the two static instances below are created.
        /// </summary>
        private RotationType(Int32 direction)
        {
            this.Direction = direction;
        }

        public static RotationType ClockWise = new RotationType(1);
        public static RotationType CounterClockwise = new RotationType(-1);
    }
}
