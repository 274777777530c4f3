/*
 * Stores one hit flag per cell of a width-by-height grid and answers nearest-hit queries.
 * Initialize casts a ray straight down from height 100 over each cell centre, mapping grid y to
 * world z, and marks the cells where the camera-plane layer is hit. GetFirstClosestHit then
 * searches around a cell for the nearest marked one and falls back to the grid centre when none
 * lies within range.
 */
namespace RENSAREN.UnityCommons.Visualization.GameCamera
{
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using RENSAREN.Core.Compatibility.Math;
    using RENSAREN.UnityCommons.Visualization.Utilities;
    using UnityEngine;

    public class HitField : IHitField
    {
        #region Nested Types

        private class Hit
        {
            #region Properties

            /// <summary>
            /// Holds the squared distance passed to the constructor, not the plain range.
            /// </summary>
            public int SquarredRange { get; private set; }

            public int X { get; private set; }

            public int Y { get; private set; }

            #endregion

            #region Constructors

            public Hit(int range, int x, int y)
            {
                this.SquarredRange = range;
                this.X = x;
                this.Y = y;
            }

            #endregion
        }

        #endregion

        #region Fields

        private readonly int mHeight;

        private readonly bool[] mHits;

        private readonly int mWidth;

        #endregion

        #region Constructors

        public HitField(int width, int height)
        {
            this.mHeight = height;
            this.mWidth = width;
            this.mHits = new bool[height * width];
        }

        #endregion

        #region Properties

        public int Height
        {
            get { return this.mHeight; }
        }

        public int Width
        {
            get { return this.mWidth; }
        }

        /// <summary>
        /// Uses integer division, so an 11 x 8 grid gives (5, 4).
        /// </summary>
        public IntVector2D Center { get { return new IntVector2D(this.Width / 2, this.Height / 2); } }

        /// <summary>
        /// Bounds are not checked here; GetHit is the variant that returns false outside the grid.
        /// </summary>
        public bool this[int x, int y]
        {
            get { return this.mHits[this.GetKey(x, y)]; }
            set { this.mHits[this.GetKey(x, y)] = value; }
        }

        #endregion

        #region Methods

        public IntVector2D GetFirstClosestHit(int x, int y, int maxRange)
        {

            var hit = this.GetClosestHitInRange(x, y, maxRange);
            if (!hit.HasValue)
            {
                return this.Center;
            }

            return hit.Value;
        }

        public void Initialize(IPhysics physics)
        {
            for (int xi = 0; xi < this.Width; xi++)
            {
                for (int yi = 0; yi < this.Height; yi++)
                {
                    var origin = new Vector3(xi + 0.5f, 100, yi + 0.5f);
                    var hit = physics.GetFirstRaycastHit(origin, Vector3.down, Layer.CameraPlane);
                    // Cells are only ever set to true here, so flags set by earlier calls or
                    // indexer writes stay set.
                    if (hit.Successful)
                    {
                        this[xi, yi] = true;
                    }
                }
            }
        }

        #endregion

        #region Non-public methods

        private bool GetHit(int x, int y)
        {
            // VerifyPosition returns true for positions outside the grid, and those read as no
            // hit.
            if (this.VerifyPosition(x, y))
            {
                return false;
            }
            return this.mHits[this.GetKey(x, y)];
        }

        private bool VerifyPosition(int x, int y)
        {
            if (x < 0)
            {
                return true;
            }
            if (x >= this.mWidth)
            {
                return true;
            }
            if (y < 0)
            {
                return true;
            }
            if (y >= this.mHeight)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region Non-public members

        private IntVector2D? GetClosestHitInRange(int refX, int refY, int range)
        {
            // Scans the square of side 2 * range + 1 around the reference cell, but keeps only
            // hits within the circle of radius range.
            var minx = refX - range;
            var maxx = refX + range;
            var miny = refY - range;
            var maxy = refY + range;

            var hits = new List<Hit>();
            var minimalRange = range * range;
            for (int x = minx; x <= maxx; x++)
            {
                for (int y = miny; y <= maxy; y++)
                {
                    if (this.GetHit(x, y))
                    {
                        var squarredRange = ((refX - x) * (refX - x)) + ((refY - y) * (refY - y));
                        // The bound shrinks to each accepted distance, so later hits must be at
                        // least as close. Example: reference (5, 5), range 2, no earlier hit: (7,
                        // 5) at squared distance 4 is kept and lowers the bound to 4, so (7, 7) at
                        // 8 is skipped. Equal distances are all kept.
                        if (squarredRange <= minimalRange)
                        {
                            minimalRange = squarredRange;
                            hits.Add(new Hit(squarredRange, x, y));
                        }
                    }
                }
            }

            if (hits.Count == 0)
            {
                return null;
            }
            // Sorting by squared distance picks a nearest hit; among equal distances, which one
            // comes first depends on OrderByAotCompatible.
            var closesHit = hits.OrderByAotCompatible(c => c.SquarredRange).FirstOrDefaultAotCompatible();
            return new IntVector2D(closesHit.X, closesHit.Y);
        }

        private int GetKey(int x, int y)
        {
            return (this.mWidth * y) + x;
        }

        #endregion
    }
}
