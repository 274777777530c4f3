/*
 * Holds one editable grid cell: its position, key, cover and walkable type, height, and its
 * neighbors. Neighbors are split into reachable and non-reachable sets keyed by the neighbor
 * cell's key. The two Set methods move a neighbor between the sets, so through them a key sits in
 * at most one set. Cell type changes are validated so that a walkable cell carries no cover beyond
 * half cover. Equality is by key alone, and an extension serializes a cell to XML, writing
 * neighbors as key and direction references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;
using Dalvevio.Core.Compatibility.AoT;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell
{
    public class EditableGridCell : IEditableGridCell
    {
        /// <summary>
        /// Both maps are keyed by the neighbor cell's Key, not by direction.
        /// </summary>
        private readonly Dictionary<int, EditableCellNeighbor> mNonReachableNeighbors;
        private readonly Dictionary<int, EditableCellNeighbor> mReachableNeighbors;
        private IntVector2D mPosition;
        private int mKey;
        private CellCoverType mCoverType;
        private CellWalkableType mWalkableType;
        private float mHeight;

        public IntVector2D Position
        {
            get { return mPosition; }
            private set { mPosition = value; }
        }

        public int Key
        {
            get { return mKey; }
            private set { mKey = value; }
        }

        public CellCoverType CoverType
        {
            get { return mCoverType; }
            private set { mCoverType = value; }
        }

        public CellWalkableType WalkableType
        {
            get { return mWalkableType; }
            private set { mWalkableType = value; }
        }

        public float Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        public EditableGridCell(IntVector2D position, int key)
        {
            Position = position;
            Key = key;

            mNonReachableNeighbors = new Dictionary<int, EditableCellNeighbor>(new AotCompatibleComparer<int>());
            mReachableNeighbors = new Dictionary<int, EditableCellNeighbor>(new AotCompatibleComparer<int>());
            // New cells start walkable with no cover, a combination that IsValidType accepts.
            CoverType = CellCoverType.NoCover;
            WalkableType = CellWalkableType.Walkable;
        }

        public IEnumerable<EditableCellNeighbor> ReachableCells
        {
            get { return mReachableNeighbors.Values; }
        }

        public IEnumerable<EditableCellNeighbor> NonReachableCells
        {
            get { return mNonReachableNeighbors.Values; }
        }

        public void SetNeighborReachable(EditableCellNeighbor cellNeighbor)
        {
            // A key that is already reachable is left as is, even if the passed neighbor carries
            // another direction.
            if (mReachableNeighbors.ContainsKey(cellNeighbor.Cell.Key))
                return;

            mReachableNeighbors.Add(cellNeighbor.Cell.Key, cellNeighbor);
            // Removing from the other set keeps the key in one set only; Remove on a missing key
            // does nothing.
            mNonReachableNeighbors.Remove(cellNeighbor.Cell.Key);
        }

        public void SetNeighborNotReachable(EditableCellNeighbor cellNeighbor)
        {
            // Mirrors SetNeighborReachable with the two sets swapped.
            if (mNonReachableNeighbors.ContainsKey(cellNeighbor.Cell.Key))
                return;

            mNonReachableNeighbors.Add(cellNeighbor.Cell.Key, cellNeighbor);
            mReachableNeighbors.Remove(cellNeighbor.Cell.Key);
        }

        public void CopySamplingPropertiesTo(IEditableGridCell other)
        {
            // Goes through the other cell's SetCellType, so its checks apply. Position, key and
            // neighbors are not copied.
            other.SetCellType(CoverType, WalkableType);
            other.Height = Height;
        }

        public bool IsPathLocked(DirectionType direction)
        {
            // True when a neighbor in that direction is marked non-reachable even though its cell
            // is walkable, so the block comes from the link rather than from the neighbor's type.
            return mNonReachableNeighbors.Values.Any(v => v.Direction == direction && v.Cell.WalkableType == CellWalkableType.Walkable);
        }

        public EditableCellNeighbor this[DirectionType index]
        {
            get
            {
                // A reachable neighbor in the direction wins; only then is the non-reachable set
                // searched.
                EditableCellNeighbor available = mReachableNeighbors.Values.FirstOrDefaultAotCompatible(v => v.Direction == index);
                if (available != null) return available;

                return mNonReachableNeighbors.Values.FirstOrDefaultAotCompatible(v => v.Direction == index);
            }
        }

        public void SetCellType(CellCoverType coverType, CellWalkableType walkableType)
        {
            if (!IsValidType(coverType, walkableType))
                throw new ArgumentException("Invalid cell type");

            CoverType = coverType;
            WalkableType = walkableType;
        }

        private bool IsValidType(CellCoverType coverType, CellWalkableType walkableType)
        {
            // Only walkable combined with a cover other than NoCover or HalfCover is rejected.
            // Walkable with FullCover throws, while a non-walkable cell accepts any cover.
            return !(walkableType == CellWalkableType.Walkable && coverType != CellCoverType.NoCover && coverType != CellCoverType.HalfCover);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (!(obj is IGridCell)) return false;
            return Equals((IGridCell) obj);
        }

        public bool Equals(IGridCell other)
        {
            // Compares keys only, so two cells with the same key are equal whatever their position
            // or types.
            return Key == other.Key;
        }
    }

    public static class EditableGridCellExtension
    {

        #region Constants

        /// <summary>
        /// These element names are shared by ToXElement and GetCellRefElement. Key and Direction
        /// appear both on the cell and inside each CellRef.
        /// </summary>
        public const string DirectionElementName = "Direction";
        public const string RootElementName = "GridCell";
        public const string KeyElementName = "Key";
        public const string CoverTypeElementName = "CoverType";
        public const string WalkableTypeElementName = "WalkableType";
        public const string HeightElementName = "Height";
        public const string ReachableCellsElementName = "ReachableCells";
        public const string NonReachableCellsElementName = "NonReachableCells";
        public const string CellRefElementName = "CellRef";

        #endregion

        #region Persistency

        public static System.Xml.Linq.XElement ToXElement(this IEditableGridCell cell)
        {
            // Position is not written; the cell is identified by Key. Neighbors become CellRef
            // entries rather than nested cells, so the output does not recurse through the grid.
            return
                new System.Xml.Linq.XElement(RootElementName, new System.Xml.Linq.XElement(KeyElementName, cell.Key),
                                             new System.Xml.Linq.XElement(CoverTypeElementName, cell.CoverType),
                                             new System.Xml.Linq.XElement(WalkableTypeElementName, cell.WalkableType),
                                             new System.Xml.Linq.XElement(HeightElementName, cell.Height),
                                             new System.Xml.Linq.XElement(ReachableCellsElementName,
                                                                          cell.ReachableCells.Select(GetCellRefElement)),
                                             new System.Xml.Linq.XElement(NonReachableCellsElementName,
                                                                          cell.NonReachableCells.Select(GetCellRefElement)));
        }

        private static System.Xml.Linq.XElement GetCellRefElement(EditableCellNeighbor cellNeighbor)
        {
            // XNamespace.None gives the same unqualified name as the other elements. Each
            // reference stores the neighbor's key and its direction.
            return
                new System.Xml.Linq.XElement(System.Xml.Linq.XNamespace.None.GetName(CellRefElementName),
                                             new System.Xml.Linq.XElement(KeyElementName, cellNeighbor.Cell.Key),
                                             new System.Xml.Linq.XElement(DirectionElementName, cellNeighbor.Direction));
        }

        #endregion
    }
}
