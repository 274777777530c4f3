/*
 * Builds a rectangular Grid in memory. Each cell gets an id equal to its row-major index, an
 * upward normal and one link to every OmniNeighborhood neighbour that lies on the grid.
 * Construction fills Cells, then the sizes, then the links, in that order. Helpers then edit a
 * link together with its reverse link, or mark a cell unwalkable. The indexers return null for
 * positions off the grid.
 */
namespace RENSAREN.UnityCommons
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
    using Core.Compatibility.Math;
    using Core.Compatibility.Serialization;
    using Gameplay.Levelrepresentation;
    using Utilities;

    public class TestGrid : Grid
    {
        public Cell this[IntVector2D position]
        {
            get
            {
                return GetCell(position);
            }
        }

        /// <summary>
        /// Same lookup as the position indexer, with x as the column and y as the row.
        /// </summary>
        public Cell this[int x, int y]
        {
            get
            {
                return this[new IntVector2D(x, y)];
            }
        }

        public TestGrid(int width, int height)
        {
            Create(width, height);
        }

        /// <summary>
        /// Creates no cells; Cells, Width and Height keep whatever values Grid gives them.
        /// </summary>
        public TestGrid()
        {
        }

        private void Create(int width, int height)
        {
            // Width times height cells; a zero in either gives an empty array and no links.
            var cells = new Cell[width * height];
            for (var i = 0; i < cells.Length; i++)
            {
                cells[i] = CreateEmptyCell(i);
            }
            Cells = cells;
            Height = height;
            Width = width;
            CellLength = 1;
            // Runs last because IndexToPosition and IsPositionOnGrid read the Width and Height
            // assigned just above.
            CreateLinks();
        }

        public bool IsPositionOnGrid(IntVector2D position)
        {
            return position.X >= 0 && position.X < Width && position.Y >= 0 && position.Y < Height;
        }

        /// <summary>
        /// The row is index / Width and the column is what is left of that row. With Width 4, index
        /// 9 gives cy 2 and cx 9 % 8 = 1, so (1, 2). Row 0 skips the modulo, which would divide by
        /// zero.
        /// </summary>
        private IntVector2D IndexToPosition(int index)
        {
            var cy = index / Width;
            var cx = cy > 0 ? index % (cy * Width) : index;
            return new IntVector2D(cx, cy);
        }

        private int PositionToIndex(IntVector2D position)
        {
            // Row-major inverse of IndexToPosition: with Width 4, (1, 2) gives 9. No bounds check
            // is done here.
            return position.Y * Width + position.X;
        }

        private void CreateLinks()
        {
            var omni = new OmniNeighborhood();
            for (var i = 0; i < Cells.Length; i++)
            {
                var cell = Cells[i];
                IntVector2D cellPosition = IndexToPosition(i);
                // Neighbours can lie outside the grid; the check below drops them, so edge and
                // corner cells end with fewer links than inner cells.
                NeighbourRelation[] neighbourRelations = omni.GetNeighbours(cellPosition);
                var links = new List<Link>();
                foreach (var neighbourRelation in neighbourRelations)
                {
                    if (IsPositionOnGrid(neighbourRelation.Position.ToIntVector2D()))
                    {
                        // Starts from sDefaultLink through Link's constructor, then gives each
                        // link its own line-of-sight data, its direction and the index of its
                        // target cell.
                        var link = new Link(sDefaultLink)
                        {
                            LineOfSightData = new HeightData<CellLoSBlockingType>(),
                            Direction = neighbourRelation.Direction,
                            CellId = PositionToIndex(neighbourRelation.Position.ToIntVector2D()),
                        };
                        links.Add(link);
                    }
                }
                cell.Links = links.ToArray();
            }
        }

        /// <summary>
        /// The id is the cell's index in Cells, and the normal points up along +Y.
        /// </summary>
        private Cell CreateEmptyCell(int key)
        {
            return new Cell
            {
                Id = key,
                LineOfSightData = new HeightData<CellLoSBlockingType>(),
                Normal = new SerializableVector3(0, 1, 0)
            };
        }

        private Cell GetCell(IntVector2D position)
        {
            if (IsPositionOnGrid(position))
            {
                return Cells[PositionToIndex(position)];
            }
            return null;
        }

        /// <summary>
        /// Calls predicate, which edits rather than tests, on this cell's link in the given
        /// direction and on the neighbour's link that points back to this cell. The position is not
        /// bounds-checked.
        /// </summary>
        public void SetLinkBidirectionalOfCell(IntVector2D position, DirectionType direction, Action<Link> predicate)
        {
            var index = PositionToIndex(position);
            // Arrange first link.
            var cell = Cells[index];
            var link = cell[direction];
            // With no link in that direction, neither side is changed.
            if (link == null)
            {
                return;
            }
            predicate(link);

            // Arrange opposite link.
            Link opposite = Cells[link.CellId].Links.FirstOrDefault(p => p.CellId == cell.Id);
            if (opposite != null)
            {
                predicate(opposite);
            }
        }

        /// <summary>
        /// Calls predicate on every link of the cell and on each reverse link found on the
        /// neighbour. A shared pair of links is edited twice if this is called for both of the
        /// cells.
        /// </summary>
        public void SetAllLinksBidirectionalOfCell(IntVector2D position, Action<Link> predicate)
        {
            var index = PositionToIndex(position);
            // Arrange first link.
            var cell = Cells[index];

            foreach (var link in cell.Links)
            {
                predicate(link);

                // Arrange opposite link.
                Link opposite = Cells[link.CellId].Links.FirstOrDefault(p => p.CellId == cell.Id);
                if (opposite != null)
                {
                    predicate(opposite);
                }
            }
        }

        public void BlockCellPosition(IntVector2D position)
        {
            var index = PositionToIndex(position);
            // Only the cell's own flag changes; the links into and out of it keep their
            // WalkableType.
            Cells[index].Walkability = CellWalkableType.NotWalkable;
        }

        /// <summary>
        /// Base values for every link CreateLinks makes: concealment, no cover, no corner cutting,
        /// walkable.
        /// </summary>
        private static readonly Link sDefaultLink = new Link
            {
                Concealment = CellConcealmentType.Concealment,
                CoverType = CellCoverType.NoCover,
                CutCorner = CellCutCornerType.NotAllowed,
                WalkableType = CellWalkableType.Walkable,
            };
    }
}
