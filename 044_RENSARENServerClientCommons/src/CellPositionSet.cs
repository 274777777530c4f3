/*
 * Holds a fixed collection of grid cells in a hash set built once in the constructor, with no
 * duplicates. It answers membership tests and enumeration straight from that set. Its bounding box
 * is computed from the cells on first request and then cached, which holds because nothing changes
 * the set after construction.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;

namespace RENSAREN.ServerClientCommons
{
    /// <summary>
    /// A set of positions (i.e., mostly IntVector2Ds)
    /// </summary>
    public class CellPositionSet : ICellPositionSet
    {
        /// <summary>
        /// Shared instance with no cells; its bounding box comes out as (int.MaxValue,
        /// int.MaxValue) to (-1, -1), because the scan loop never runs.
        /// </summary>
        public static readonly ICellPositionSet Empty = new CellPositionSet(new IntVector2D[0]);
        private readonly HashSet<IntVector2D> mReachableCells;
        private BoundingBox mBoundingBox;

        public CellPositionSet(IEnumerable<IntVector2D> reachableCells)
        {
            // Duplicate positions in the input collapse into one entry.
            mReachableCells = new HashSet<IntVector2D>(reachableCells, new AotCompatibleComparer<IntVector2D>());
        }

        public IEnumerator<IntVector2D> GetEnumerator()
        {
            return mReachableCells.GetEnumerator();
        }

        public BoundingBox BoundingBox
        {
            // Built lazily on first read and reused afterwards.
            get { return mBoundingBox ?? (mBoundingBox = CreateBoundingBox()); }
        }
        public bool IsEmpty
        {
            get { return mReachableCells.Count == 0; }
        }

        private BoundingBox CreateBoundingBox()
        {
            var minX = int.MaxValue;
            var minZ = int.MaxValue;
            var maxX = -1;
            var maxZ = -1;
            // Single pass that tracks the extremes per axis; the vector's Y feeds the Z bounds.
            // For example, cells (2,5) and (4,1) give a box from (2,1) to (4,5).
            foreach (var cell in mReachableCells)
            {
                if (cell.X < minX) minX = cell.X;
                if (cell.X > maxX) maxX = cell.X;
                if (cell.Y < minZ) minZ = cell.Y;
                if (cell.Y > maxZ) maxZ = cell.Y;
            }
            return new BoundingBox(new IntVector2D(minX, minZ), new IntVector2D(maxX, maxZ));
        }

        public bool Contains(IntVector2D position)
        {
            return mReachableCells.Contains(position);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return "CellPositionSet: " + string.Join(", ", mReachableCells.Select(c => c.ToString()).ToArray());
        }
    }
}
