/*
 * Holds how many standard and movement actions a move costs and whether it can be made at all.
 * Values come only from the three factory methods, since the constructor is private. Unreachable
 * and free both report zero actions and differ only in Reachable, and
 * default(NeededActionsForMovement) equals the unreachable value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    public struct NeededActionsForMovement
    {
        #region Fields

        private int mMovementActions;
        private int mStandardActions;

        #endregion Fields

        #region Constructors

        private NeededActionsForMovement(bool reachable, int standardActions, int movementActions) : this()
        {
            mStandardActions = standardActions;
            mMovementActions = movementActions;
            Reachable = reachable;
        }

        #endregion Constructors

        #region Properties

        public bool Reachable { get; private set; }

        public int Actions
        {
            // Sum of both kinds: for example, 1 standard and 2 movement actions give 3.
            get { return mStandardActions + mMovementActions; }
        }

        public int MovementActions
        {
            get { return mMovementActions; }
        }

        public int StandardActions
        {
            get { return mStandardActions; }
        }

        #endregion Properties

        #region Methods

        public static NeededActionsForMovement CreateFromNeededActions(NeededActions neededActions)
        {
            // Always marks the result reachable and copies both counts unchanged.
            return new NeededActionsForMovement(true, neededActions.StandardActions, neededActions.MovementActions);
        }

        public static NeededActionsForMovement CreateUnreachable()
        {
            return new NeededActionsForMovement(false, 0, 0);
        }

        public static NeededActionsForMovement CreateFree()
        {
            return new NeededActionsForMovement(true, 0, 0);
        }

        #endregion Methods
    }
}
