/*
 * Computes which grid positions are visible from an origin within a radius by scanning four
 * quadrants. Each quadrant pass walks anti-diagonals outward in local coordinates, maps each cell
 * to world coordinates through a transform, and appends the visible ones to a shared list. Shadow
 * volumes and the edge trackers are reset at the start of every pass. The public method then
 * merges the four passes with the origin into a duplicate-free array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class ShadowVolumeFov
    {
        private readonly IRuntimeGrid mRuntimeGrid;
        /// <summary>
        /// Per-quadrant shadow volumes, cleared at the start of each quadrant pass.
        /// </summary>
        private readonly List<ShadowVolume> mShadowingVolumes = new List<ShadowVolume>();
        /// <summary>
        /// Shared result buffer that all four quadrant passes append to; it is cleared once per
        /// public call.
        /// </summary>
        private readonly List<IntVector2D> mVisiblePositions = new List<IntVector2D>();

        public ShadowVolumeFov(IRuntimeGrid runtimeGrid)
        {
            mRuntimeGrid = runtimeGrid;
        }

        /// <summary>
        /// The four lambdas mirror quadrant-local offsets by sign. Cells on the axes are reached by
        /// more than one quadrant, so duplicates are expected here.
        /// </summary>
        public IntVector2D[] ComputeFieldOfViewWithShadowCasting(IntVector2D origin, int radius)
        {
            mVisiblePositions.Clear();

            // 0 East 
            ComputeFieldOfViewForQuadrant(radius, (v) => origin + v);

            // 1 West
            ComputeFieldOfViewForQuadrant(radius, (v) => origin + new IntVector2D(-v.X, v.Y));

            // 2 South
            ComputeFieldOfViewForQuadrant(radius, (v) => origin + new IntVector2D(-v.X, -v.Y));

            // 3 North
            ComputeFieldOfViewForQuadrant(radius, (v) => origin + new IntVector2D(v.X, -v.Y));

            // The HashSet removes the duplicates from the quadrant passes and always includes the
            // origin, even when no other cell is visible.
            var hashedNeighbours = new HashSet<IntVector2D> { origin };

            for (int i = 0; i < mVisiblePositions.Count; i++)
            {
                hashedNeighbours.Add(mVisiblePositions[i]);
            }

            return hashedNeighbours.ToArray();
        }

        /// <summary>
        /// Fills mVisiblePositions as a side effect; the returned value is that same shared list,
        /// and the caller ignores it.
        /// </summary>
        private IEnumerable<IntVector2D> ComputeFieldOfViewForQuadrant(int range, Func<IntVector2D, IntVector2D> transform)
        {
            var referencePoint = IntVector2D.Zero;
            var directionX = new IntVector2D(1, 0);
            var directionY = new IntVector2D(-1, 1);
            mShadowingVolumes.Clear();

            var borderTracker = new EdgeCaseTracker((offset, factor) => new IntVector2D(offset, factor), transform, mRuntimeGrid);
            var firstLineTracker = new EdgeCaseTracker((offset, factor) => new IntVector2D(factor, offset), transform, mRuntimeGrid);

            var firstDiagonalFail = false;
            var secondDiagonalFail = false;

            // Diagonals are indexed by x+y, which can exceed the range along a diagonal. Example:
            // range 10 gives factors 1 through 13.
            var iterationCount = (int)(range * 1.4f);
            for (int curFactorX = 1; curFactorX < iterationCount; ++curFactorX) // current factorx as if dealing with row 0..n of the first (east)quadrant
            {
                var nextPointX = referencePoint + directionX * curFactorX;
                // The walk starts at (k,0) and steps by (-1,1) until it reaches (-1,k+1). Example:
                // k=2 visits (2,0), (1,1) and (0,2).
                var nextPointY = nextPointX + directionY * (curFactorX + 1);
                var curLine = Line2D.CreateFrom(nextPointX.ToVector2D(), directionY.ToVector2D());

                borderTracker.Evaluate(curFactorX);
                firstLineTracker.Evaluate(curFactorX);

                var modified = false;
                var oldCount = mVisiblePositions.Count;

                while (nextPointX != nextPointY)
                {
                    // Cells beyond the range on either local axis or by custom distance are
                    // skipped, but the walk still advances.
                    if (nextPointX.X < range && nextPointX.Y < range && referencePoint.CalculateCustomDistance(nextPointX) < range)
                    {
                        var worldPosition = transform(nextPointX);
                        var referencePosQC = nextPointX; // QC => Copy of current the position
                        // AllShadowVolumesShadowed returns true when no volume reports the cell as
                        // shadowed, so this branch adds cells that are in the light.
                        if (mRuntimeGrid.IsPositionOnGrid(worldPosition) && AllShadowVolumesShadowed(referencePosQC))
                        {
                            // Axis cells are shared with the neighbouring quadrant. Once the
                            // tracker for that axis reports the wall shadowed, only one more axis
                            // cell is added per pass, guarded by the diagonal-fail flag.
                            if (referencePosQC.X == 0)
                            {
                                if (borderTracker.IsWallShadowed)
                                {
                                    if (!secondDiagonalFail)
                                    {
                                        mVisiblePositions.Add(worldPosition);
                                        secondDiagonalFail = true;
                                    }
                                }
                                else
                                {
                                    mVisiblePositions.Add(worldPosition);
                                }
                            }
                            else if (referencePosQC.Y == 0)
                            {
                                if (firstLineTracker.IsWallShadowed)
                                {
                                    if (!firstDiagonalFail)
                                    {
                                        mVisiblePositions.Add(worldPosition);
                                        firstDiagonalFail = true;
                                    }
                                }
                                else
                                {
                                    mVisiblePositions.Add(worldPosition);
                                }
                            }
                            else
                            {
                                mVisiblePositions.Add(worldPosition);
                            }
                        }
                    }
                    nextPointX += directionY;
                }

                // A diagonal that adds no cell ends the quadrant, because cells farther out are
                // not scanned.
                if (oldCount == mVisiblePositions.Count)
                {
                    return mVisiblePositions;
                }

                // Sorting by Direction.Y places neighbouring volumes next to each other, so the
                // merge only compares adjacent pairs.
                if (modified && mShadowingVolumes.Count >= 2)
                {
                    mShadowingVolumes.Sort((a, b) =>
                        a.Direction.Y.CompareTo(b.Direction.Y)
                    );

                    MergeNeighboursIfNecessary(mShadowingVolumes, curLine);
                }
            }

            return mVisiblePositions;
        }

        /// <summary>
        /// Returns false as soon as any volume shadows the position; with no volumes it returns
        /// true.
        /// </summary>
        private bool AllShadowVolumesShadowed(IntVector2D copyOfCurrent)
        {
            for (int i = 0; i < mShadowingVolumes.Count; ++i)
            {
                var volume = mShadowingVolumes[i];
                if (volume.IsShadowed(copyOfCurrent))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Merges the first adjacent pair that should be merged along the control line, removes the
        /// absorbed volume, and restarts from the beginning. It stops when no pair merges or a
        /// single volume remains.
        /// </summary>
        private static void MergeNeighboursIfNecessary(IList<ShadowVolume> shadowingVolumes, Line2D controlLine)
        {
            if (shadowingVolumes.Count == 1)
            {
                return;
            }

            for (int i = 0; i < shadowingVolumes.Count - 1; i++)
            {
                var previousVolume = shadowingVolumes[i];
                var nextVolume = shadowingVolumes[i + 1];
                if (!previousVolume.ShouldBeMergedWith(nextVolume, controlLine))
                {
                    continue;
                }

                previousVolume.MergeWith(nextVolume);
                shadowingVolumes.Remove(nextVolume);
                MergeNeighboursIfNecessary(shadowingVolumes, controlLine);
                return;
            }
        }

        /// <summary>
        /// Tracks whether the cells at offsets -1, 0 and +1 across one local axis have gone off the
        /// grid. The vector factory decides which coordinate holds the offset.
        /// </summary>
        private class EdgeCaseTracker
        {
            private readonly IRuntimeGrid mRuntimeGrid;
            private readonly Func<IntVector2D, IntVector2D> mTransform;
            private readonly Func<int, int, IntVector2D> mVectorCreateFunc;
            private bool mBorderlineShadowed;
            private bool mFirstlineShadowed;
            private bool mZerolineShadowed;

            /// <summary>
            /// Each flag latches: once its probe is off the grid it is never probed again, so all
            /// three can become true at different factors.
            /// </summary>
            public bool IsWallShadowed { get { return mBorderlineShadowed && mFirstlineShadowed && mZerolineShadowed; } }


            public EdgeCaseTracker(Func<int, int, IntVector2D> vectorCreateFunc, Func<IntVector2D, IntVector2D> transform, IRuntimeGrid runtimeGrid)
            {
                mVectorCreateFunc = vectorCreateFunc;
                mTransform = transform;
                mRuntimeGrid = runtimeGrid;
            }

            /// <summary>
            /// The factor is the current diagonal index. Example: the border tracker at factor 5
            /// probes local (-1,5), (1,5) and (0,5) after the quadrant transform.
            /// </summary>
            public void Evaluate(int factor)
            {
                if (!mBorderlineShadowed)
                {
                    var borderlineWorldPosition = mTransform(mVectorCreateFunc(-1, factor));
                    mBorderlineShadowed = !mRuntimeGrid.IsPositionOnGrid(borderlineWorldPosition);
                }

                if (!mFirstlineShadowed)
                {
                    var worldPositionEastLine = mTransform(mVectorCreateFunc(1, factor));
                    mFirstlineShadowed = !mRuntimeGrid.IsPositionOnGrid(worldPositionEastLine);

                }

                if (!mZerolineShadowed)
                {
                    var worldPositionNorthLine = mTransform(mVectorCreateFunc(0, factor));
                    mZerolineShadowed = !mRuntimeGrid.IsPositionOnGrid(worldPositionNorthLine);
                }
            }
        }
    }
}
