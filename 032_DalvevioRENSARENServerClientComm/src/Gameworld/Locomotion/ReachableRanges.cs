/*
 * Pairs the cells reachable by walking and by sprinting. EffectiveMovementRange prefers the sprint
 * range whenever it is non-null and non-empty; otherwise it falls back to the walk range, which is
 * not checked for null.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public class ReachableRanges
    {
        #region Constructors

        public ReachableRanges(ICellPositionSet walkRange, ICellPositionSet sprintRange)
        {
            WalkRange = walkRange;
            SprintRange = sprintRange;
        }

        #endregion Constructors

        #region Properties

        public ICellPositionSet WalkRange { get; private set; }
        public ICellPositionSet SprintRange { get; private set; }

        public ICellPositionSet EffectiveMovementRange
        {
            get
            {
                return SprintRange != null && !SprintRange.IsEmpty
                           ? SprintRange
                           : WalkRange;
            }
        }

        /// <summary>
        /// Shared instance whose two ranges are both CellPositionSet.Empty.
        /// </summary>
        public static ReachableRanges Empty { get; } = new ReachableRanges(CellPositionSet.Empty,
                                                                           CellPositionSet.Empty);
        #endregion Properties
    }
}
