/*
 * Works out the cover around one grid cell in the four axis directions. GetNeighbouringCover keeps
 * each direction in which the cell has a link. GetHighlightInfo then asks the cover system, the
 * concealment system and the cell what an entity standing there gets when facing that direction.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization
{
    /// <summary>
    /// Pairs a compass direction with its unit grid offset; NeighbouringCover holds the four shared
    /// instances.
    /// </summary>
    public class NeighbourCoverRelation
    {
        public DirectionType Direction;
        public IntVector2D Vector;

        public NeighbourCoverRelation(DirectionType direction, IntVector2D vector)
        {
            Direction = direction;
            Vector = vector;
        }
    }

    public class NeighbouringCover
    {
        /// <summary>
        /// North is (0, -1) and South is (0, 1), so y grows towards the south on this grid.
        /// </summary>
        public static readonly NeighbourCoverRelation North = new NeighbourCoverRelation(DirectionType.North, new IntVector2D(0, -1));
        public static readonly NeighbourCoverRelation East = new NeighbourCoverRelation(DirectionType.East, new IntVector2D(1, 0));
        public static readonly NeighbourCoverRelation South = new NeighbourCoverRelation(DirectionType.South, new IntVector2D(0, 1));
        public static readonly NeighbourCoverRelation West = new NeighbourCoverRelation(DirectionType.West, new IntVector2D(-1, 0));
        /// <summary>
        /// This array fixes the order of GetNeighbouringCover's results: West, East, North, South.
        /// </summary>
        public static readonly NeighbourCoverRelation[] FourConnectedNeighbourDirections = { West, East, North, South };
        private readonly NeighbourCoverRelation mCoverRelation;
        private readonly IRuntimeGridCell mGridCell;
        public NeighbourCoverRelation CoverRelation => mCoverRelation;

        private NeighbouringCover(NeighbourCoverRelation coverRelation, IRuntimeGridCell gridCell)
        {
            mCoverRelation = coverRelation;
            mGridCell = gridCell;
        }

        public static IEnumerable<NeighbouringCover> GetNeighbouringCover(IRuntimeGrid grid, IntVector2D position)
        {
            // The cell is read once, when the method is called; the filtering below runs again
            // each time the result is enumerated.
            IRuntimeGridCell ownCell = grid[position];

            // Only directions whose link is not null are kept, and each result holds the own cell,
            // not the cell behind the link.
            return FourConnectedNeighbourDirections.Where(relation => ownCell.Links.GetByDirection(relation.Direction) != null)
                .Select(relation => new NeighbouringCover(relation, ownCell));
        }

        public ICellHighlightInfo GetHighlightInfo(Entity entity, ICoverSystem coverSystem, IConcealmentSystem concealmentSystem)
        {
            // The yes/no concealment check becomes Concealment or None; cover and line-of-sight
            // blocking are read for the same cell and direction.
            var concealmentType = concealmentSystem.IsConcealedOnMapAtPosition(entity, mGridCell, mCoverRelation.Direction)
                                        ? CellConcealmentType.Concealment : CellConcealmentType.None;
            var losBlockingType = mGridCell.GetLosBlockingType(mCoverRelation.Direction, entity);
            return new CellHighlightInfo(coverSystem.GetCoverAtPosition(entity, mGridCell, mCoverRelation.Direction), concealmentType, losBlockingType);
        }
    }
}
