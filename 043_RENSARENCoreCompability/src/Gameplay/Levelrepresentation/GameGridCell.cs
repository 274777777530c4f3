/*
 * Represents one cell of a level grid loaded from XML. The constructor fixes the cell's key and
 * position, and Import then fills in cover type, walkability, height and neighbor links from a
 * cell node. Import looks up each neighbor key through the grid's GetCellByKey, so those cells
 * must be obtainable from the grid when it runs. Neighbors are kept in a per-direction array that
 * ReachableCells filters. The XML helpers raise InvalidStaticDataException for missing or
 * unparsable elements.
 */
using System;
using System.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.TextureCombinationConfig;
using Dalvevio.Core.Compatibility.Functional;
using System.Collections.Generic;

namespace RENSAREN.Core.Compability.Gameplay.Levelrepresentation
{
    public class GameGridCell : IGameGridCell
    {
        private const string DIRECTION_ELEMENT_NAME = "Direction";
        private const string KEY_ELEMENT_NAME = "Key";
        private const string COVER_TYPE_ELEMENT_NAME = "CoverType";
        private const string WALKABLE_TYPE_ELEMENT_NAME = "WalkableType";
        private const string HEIGHT_ELEMENT_NAME = "Height";
        private const string REACHABLE_CELLS_ELEMENT_NAME = "ReachableCells";
        private const string NON_REACHABLE_CELLS_ELEMENT_NAME = "NonReachableCells";

        public IntVector2D Position
        {
            get;
            private set;
        }

        public int Key
        {
            get;
            private set;
        }

        public CellCoverType CoverType
        {
            get;
            private set;
        }

        /// <summary>
        /// Derived from the private WalkableType, which only Import sets; before Import it holds
        /// the enum's default value.
        /// </summary>
        public bool IsWalkable
        {
            get
            {
                return WalkableType == CellWalkableType.Walkable;
            }
        }

        public float Height
        {
            get;
            private set;
        }

        private CellNeighbor<IGameGridCell>[] CellNeighbors
        {
            get;
            set;
        }

        private CellWalkableType WalkableType
        {
            get;
            set;
        }

        public GameGridCell(int key, IntVector2D position)
        {
            Key = key;
            Position = position;
            // One slot per DirectionType value; slots stay null until Import fills them with
            // neighbor links.
            CellNeighbors = new CellNeighbor<IGameGridCell>[Enum.GetValues(typeof(DirectionType)).Length];
        }

        public IEnumerable<IGameGridCell> ReachableCells
        {
            get
            {
                // Skips empty direction slots and links flagged as not reachable, so a cell with
                // no neighbor data yields an empty sequence.
                return CellNeighbors.Where(n => n != null && !n.NotReachable).Select(n => n.Cell);
            }
        }

        public void Import(IGameGrid grid, XElement cellNode)
        {
            var coverType = GridImportXElementExtension.ParseEnum<CellCoverType>(cellNode.GetElement(COVER_TYPE_ELEMENT_NAME));
            var walkableType = GridImportXElementExtension.ParseEnum<CellWalkableType>(cellNode.GetElement(WALKABLE_TYPE_ELEMENT_NAME));

            // Checked before any property is assigned, so a rejected combination leaves the cell's
            // values untouched.
            if (!IsValidType(coverType, walkableType))
                throw new ArgumentException("Invalid cell type");

            CoverType = coverType;
            WalkableType = walkableType;
            Height = cellNode.GetElement(HEIGHT_ELEMENT_NAME).ParseFloat();

            // Non-reachable entries are parsed after reachable ones, so if both lists name the
            // same direction, the non-reachable link overwrites the reachable one in that slot.
            cellNode.GetElement(REACHABLE_CELLS_ELEMENT_NAME).Elements().Apply(c => ParseNeighbor(grid, c, true));
            cellNode.GetElement(NON_REACHABLE_CELLS_ELEMENT_NAME).Elements().Apply(c => ParseNeighbor(grid, c, false));
        }

        private void ParseNeighbor(IGameGrid grid, XElement cellElement, bool reachable)
        {
            // The link stores the inverted reachable flag, which ReachableCells reads back through
            // NotReachable.
            var neighbor = new CellNeighbor<IGameGridCell>(grid.GetCellByKey(cellElement.GetElement(KEY_ELEMENT_NAME).ParseInt()), cellElement.GetElement(DIRECTION_ELEMENT_NAME).ParseEnum<DirectionType>(), !reachable);
            // The slot index is the direction's integer value, so each direction holds at most one
            // neighbor, and a later entry replaces an earlier one.
            CellNeighbors[(int)neighbor.Direction] = neighbor;
        }

        private static bool IsValidType(CellCoverType coverType, CellWalkableType walkableType)
        {
            // A non-walkable cell may only carry NoCover or HalfCover; NotWalkable paired with any
            // other cover type returns false. Walkable cells accept every cover type.
            if (walkableType == CellWalkableType.NotWalkable && coverType != CellCoverType.NoCover && coverType != CellCoverType.HalfCover)
                return false;

            return true;
        }
    }
}
