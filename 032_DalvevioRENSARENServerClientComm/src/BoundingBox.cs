/*
 * Holds an axis-aligned rectangle of integer grid cells whose corners are normalized on
 * construction so the top-left corner has the smaller X and Y. Contains tests membership with
 * inclusive edges, and Extend returns a new, grown box while leaving this one unchanged.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons {
    public class BoundingBox : ICellArea {

        private readonly IntVector2D mBottomRightCorner;


        /// <summary>
        /// Topleft corner is always smaller than bottom right corner
        /// </summary>
        private readonly IntVector2D mTopLeftCorner;

        public IntVector2D TopLeftCorner {
            get { return mTopLeftCorner; }
        }

        public IntVector2D BottomRightCorner {
            get { return mBottomRightCorner; }
        }


        /// <summary>
        /// Corners may be passed in any order. For example, (5,1) and (2,4) are stored as top-left
        /// (2,1) and bottom-right (5,4).
        /// </summary>
        public BoundingBox( IntVector2D topLeftCorner, IntVector2D bottomRightCorner ) {
            var left = Math.Min( topLeftCorner.X, bottomRightCorner.X );
            var upper = Math.Min( topLeftCorner.Y, bottomRightCorner.Y );
            mTopLeftCorner = new IntVector2D( left, upper );

            var right = Math.Max( topLeftCorner.X, bottomRightCorner.X );
            var lower = Math.Max( topLeftCorner.Y, bottomRightCorner.Y );
            mBottomRightCorner = new IntVector2D( right, lower );
        }


        /// <summary>
        /// Both edges are inclusive on each axis, so a box built from a single point contains
        /// exactly that point.
        /// </summary>
        public bool Contains( IntVector2D position ) {
            return ( position.X >= mTopLeftCorner.X ) && ( position.X <= mBottomRightCorner.X ) &&
                   ( position.Y >= mTopLeftCorner.Y ) && ( position.Y <= mBottomRightCorner.Y );
        }

        /// <summary>
        /// Moves only the sides that the direction points toward, by that component times amount.
        /// For example, direction (-1,0) with amount 3 moves the left edge from 2 to -1. A zero
        /// component leaves both sides on that axis unchanged. If sides cross, the constructor
        /// re-sorts them.
        /// </summary>
        public BoundingBox Extend( IntVector2D direction, int amount ) {
            var left = direction.X < 0 ? mTopLeftCorner.X + direction.X * amount : mTopLeftCorner.X;
            var upper = direction.Y < 0 ? mTopLeftCorner.Y + direction.Y * amount : mTopLeftCorner.Y;
            var right = direction.X > 0 ? mBottomRightCorner.X + direction.X * amount : mBottomRightCorner.X;
            var lower = direction.Y > 0 ? mBottomRightCorner.Y + direction.Y * amount : mBottomRightCorner.Y;

            return new BoundingBox( new IntVector2D( left, upper ), new IntVector2D( right, lower ) );
        }

        public override string ToString() {
            return string.Format( "BoundingBox: {0}-{1}", mTopLeftCorner, mBottomRightCorner );
        }
    }
}
