/*
 * A 2x2 float matrix stored as two row vectors. It supports matrix-vector and matrix-matrix
 * products, scalar scaling, transpose, determinant and inverse, plus factories for shear,
 * rotation, scale and identity. Every operation builds a new Matrix2D and leaves the rows of
 * existing ones unchanged.
 */
using System;

namespace RENSAREN.Core.Compatibility.Math
{
    public struct Matrix2D : IEquatable<Matrix2D>
    {
        /// <summary>
        /// Row 0 and row 1; default(Matrix2D) leaves this null, and only GetHashCode checks for
        /// that.
        /// </summary>
        private readonly Vector2D[] mValues;

        /// <summary>
        /// Reads values in row-major order: values[0] and values[1] form row 0, and values[2] and
        /// values[3] form row 1.
        /// </summary>
        public Matrix2D(float[] values)
        {
            mValues = new[]
            {
                new Vector2D(values[0], values[1]),
                new Vector2D(values[2], values[3])
            };
        }

        public Matrix2D(Vector2D[] values)
        {
            // Keeps the caller's array itself, so later writes to that array change this matrix.
            mValues = values;
        }

        #region operators

        public static Vector2D operator *(Matrix2D lhs, Vector2D rhs)
        {
            // Each result component is one row dotted with rhs, the usual M·v.
            return new Vector2D(
                Vector2D.DotProduct(lhs.mValues[0], rhs),
                Vector2D.DotProduct(lhs.mValues[1], rhs));
        }

        public static Matrix2D operator *(Matrix2D lhs, Matrix2D rhs)
        {
            return new Matrix2D(
                new[] {
                    lhs.mValues[0].X * rhs.mValues[0].X + lhs.mValues[0].Y * rhs.mValues[1].X,
                    lhs.mValues[0].X * rhs.mValues[0].Y + lhs.mValues[0].Y * rhs.mValues[1].Y,
                    lhs.mValues[1].X * rhs.mValues[0].X + lhs.mValues[1].Y * rhs.mValues[1].X,
                    lhs.mValues[1].X * rhs.mValues[0].Y + lhs.mValues[1].Y * rhs.mValues[1].Y
                });
        }

        public static Matrix2D operator *(Matrix2D lhs, float rhs)
        {
            return new Matrix2D(new[] { lhs.mValues[0] * rhs, lhs.mValues[1] * rhs });
        }

        #endregion

        #region static members

        public Vector2D GetRow(int index)
        {
            return mValues[index];
        }

        public Vector2D GetColumn(int index)
        {
            // Index 0 gives the first column, and any other index gives the second.
            return index == 0
                ? new Vector2D(mValues[0].X, mValues[1].X)
                : new Vector2D(mValues[0].Y, mValues[1].Y);
        }

        public static Matrix2D ShearMatrix(Vector2D shearing)
        {
            // Rows (1, sx) and (sy, 1), so (x, y) maps to (x + sx·y, sy·x + y).
            return new Matrix2D(new[] { 1, shearing.X, shearing.Y, 1f });
        }

        public static Matrix2D RotationMatrix(float radians)
        {
            // A quarter turn of π/2 maps (1,0) to about (0,1).
            return new Matrix2D(new[]
            {
                (float)System.Math.Cos(radians), -(float)System.Math.Sin(radians),
                (float)System.Math.Sin(radians), (float)System.Math.Cos(radians)
            });
        }

        public static Matrix2D ScaleMatrix(Vector2D vector)
        {
            return new Matrix2D(new[]
            {
                vector.X, 0,
                0, vector.Y
            });
        }

        public static Matrix2D UnitMatrix
        {
            get
            {
                return new Matrix2D(new[]
                {
                    1f, 0,
                    0, 1f
                });
            }
        }

        public Matrix2D Transpose()
        {
            return new Matrix2D(new[]
            {
                new Vector2D(mValues[0].X, mValues[1].X),
                new Vector2D(mValues[0].Y, mValues[1].Y)
            });
        }

        public float Determinant()
        {
            return Vector2D.CrossProduct(mValues[0], mValues[1]);
        }

        public Matrix2D Inverse()
        {
            // Scales the adjugate rows (d, -b) and (-c, a) by 1/determinant; e.g. rows (2,0),(0,4)
            // with determinant 8 give (0.5,0),(0,0.25). A zero determinant makes the float factor
            // infinite, so the entries come out infinite or NaN instead of throwing.
            var determinant = Determinant();

            return new Matrix2D(
                new[] {
                    mValues[1].Y,
                    -mValues[0].Y,
                    -mValues[1].X,
                    mValues[0].X
                })
                * (1 / determinant);
        }

        #endregion

        #region System.Object overrides

        public bool Equals(Matrix2D other)
        {
            // Compares row by row, so two matrices held in separate arrays can be equal.
            return mValues[0].Equals(other.mValues[0]) && mValues[1].Equals(other.mValues[1]);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj.GetType() == typeof(Matrix2D) && Equals((Matrix2D) obj);
        }

        public override int GetHashCode()
        {
            // Hashes the row values, so equal matrices in separate arrays hash alike.
            return mValues == null ? 0 : unchecked((mValues[0].GetHashCode() * 397) ^ mValues[1].GetHashCode());
        }

        #endregion
    }
}
