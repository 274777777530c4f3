/*
 * Holds a set of grid cells, answers membership queries and lazily derives the axis-aligned
 * bounding box of the cells, caching it after the first read. Cells are IntVector2D values whose Y
 * component is treated as the Z axis of the box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    public class CellPositionSet : ICellPositionSet, ICellArea
    {
        /// <summary>
        /// Shared empty instance; reading its BoundingBox throws.
        /// </summary>
        public static readonly ICellPositionSet Empty = new CellPositionSet(new IntVector2D[0]);

        /// <summary>
        /// Cached box, filled on the first BoundingBox read; later changes to ReachableCells do not
        /// update it.
        /// </summary>
        private BoundingBox mBoundingBox = null;

        public CellPositionSet(IntVector2D reachableCell)
        {
            HashSet<IntVector2D> vectors = new HashSet<IntVector2D>();
            vectors.Add(reachableCell);

            ReachableCells = vectors;
        }

        /// <summary>
        /// Keeps the given set itself, so the caller and this object share the same instance.
        /// </summary>
        public CellPositionSet(HashSet<IntVector2D> reachableCells)
        {
            ReachableCells = reachableCells;
        }

        /// <summary>
        /// Copies the sequence into a new set, dropping duplicate positions.
        /// </summary>
        public CellPositionSet(IEnumerable<IntVector2D> reachableCells)
        {
            ReachableCells = new HashSet<IntVector2D>(reachableCells);
        }

        public HashSet<IntVector2D> ReachableCells { get; private set; }

        public float Radius { get; set; }

        public float ConeAngle { get; set; }

        public BoundingBox BoundingBox
        {
            get
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException("BoundingBox of empty CellPositionSet is undefined");
                }

                return mBoundingBox ?? (mBoundingBox = CreateBoundingBox());
            }
        }

        public bool IsEmpty
        {
            get
            {
                return ReachableCells.Count == 0;
            }
        }

        public bool Contains(IntVector2D position)
        {
            return ReachableCells.Contains(position);
        }

        /// <summary>
        /// Scans every cell once for the smallest and largest X and Y; for cells (2,5) and (4,1)
        /// the box runs from (2,1) to (4,5).
        /// </summary>
        private BoundingBox CreateBoundingBox()
        {
            int minX = int.MaxValue, minZ = int.MaxValue, maxX = -1, maxZ = -1;

            foreach (var cell in ReachableCells)
            {
                if (cell.X < minX)
                {
                    minX = cell.X;
                }

                if (cell.X > maxX)
                {
                    maxX = cell.X;
                }

                if (cell.Y < minZ)
                {
                    minZ = cell.Y;
                }

                if (cell.Y > maxZ)
                {
                    maxZ = cell.Y;
                }
            }

            return new BoundingBox(
                new IntVector2D(minX, minZ),
                new IntVector2D(maxX, maxZ));
        }

        public override string ToString()
        {
            // Joins each cell's text with commas, so an empty set prints only the prefix.
            return string.Format("CellPositionSet: {0}", string.Join(", ", ReachableCells.Select(c => c.ToString()).ToArray()));
        }
    }
}
