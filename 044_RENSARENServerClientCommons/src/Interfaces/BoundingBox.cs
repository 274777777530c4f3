/*
 * Represents an axis-aligned rectangle of integer cells whose corners are reordered on
 * construction, so the top-left always holds the smaller X and Y. Extend returns a new, larger box
 * instead of changing this one, and Contains tests a cell against both corners inclusively. The
 * corner fields are readonly, so a box never changes after it is built.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons.Interfaces
{
    public class BoundingBox : ICellArea
    {
        private readonly IntVector2D mTopLeftCorner;
        private readonly IntVector2D mBottomRightCorner;

        /// <summary>
        /// Corners may arrive in any order: (5,1) and (2,4) are stored as top-left (2,1) and
        /// bottom-right (5,4), so later code can rely on min &lt;= max on both axes.
        /// </summary>
        public BoundingBox(IntVector2D topLeftCorner, IntVector2D bottomRightCorner)
        {
            var minX = Math.Min(topLeftCorner.X, bottomRightCorner.X);
            var minY = Math.Min(topLeftCorner.Y, bottomRightCorner.Y);
            this.mTopLeftCorner = new IntVector2D(minX, minY);

            var maxX = Math.Max(topLeftCorner.X, bottomRightCorner.X);
            var maxY = Math.Max(topLeftCorner.Y, bottomRightCorner.Y);
            this.mBottomRightCorner = new IntVector2D(maxX, maxY);
        }

        public IntVector2D TopLeftCorner
        {
            get { return this.mTopLeftCorner; }
        }

        public IntVector2D BottomRightCorner
        {
            get { return this.mBottomRightCorner; }
        }

        /// <summary>
        /// Only the edge on the side of each component's sign moves, by component times amount: box
        /// (0,0)-(3,3) with direction (-1,0) and amount 2 becomes (-2,0)-(3,3). A component of 2
        /// doubles the growth. A negative amount moves the edge inward, and the constructor swaps
        /// edges that cross.
        /// </summary>
        public BoundingBox Extend(IntVector2D direction, int amount)
        {
            var topLeftX = direction.X < 0 ? this.mTopLeftCorner.X + direction.X * amount : this.mTopLeftCorner.X;
            var topLeftY = direction.Y < 0 ? this.mTopLeftCorner.Y + direction.Y * amount : this.mTopLeftCorner.Y;

            var bottomRightX = direction.X > 0
                ? this.mBottomRightCorner.X + direction.X * amount
                : this.mBottomRightCorner.X;
            var bottomRightY = direction.Y > 0
                ? this.mBottomRightCorner.Y + direction.Y * amount
                : this.mBottomRightCorner.Y;

            return new BoundingBox(new IntVector2D(topLeftX, topLeftY), new IntVector2D(bottomRightX, bottomRightY));
        }

        /// <summary>
        /// Both edges count as inside, so a box built from a single point contains exactly that
        /// point.
        /// </summary>
        public bool Contains(IntVector2D position)
        {
            if (!(position.X >= this.mTopLeftCorner.X && position.X <= this.mBottomRightCorner.X &&
                  position.Y >= this.mTopLeftCorner.Y && position.Y <= this.mBottomRightCorner.Y))
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return "BoundingBox: " + this.mTopLeftCorner + "-" + this.mBottomRightCorner;
        }
    }
}
