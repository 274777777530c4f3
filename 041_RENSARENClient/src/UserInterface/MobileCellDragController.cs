/*
 * Turns drag gestures from a drag controller into grid-cell and ground-plane events for a dragged
 * cell. A drag counts only when it starts on the cell last stored through UpdateCellPosition or
 * reached by an earlier drag. Starting such a drag turns the camera module on, and drag end turns
 * it off. While a drag is active and Enabled is true, each move maps the ground-plane point to a
 * cell. It raises a cell event only when that cell differs from the last one, and a plane event on
 * every move that lands on the grid. Dispose detaches the handlers from the drag controller.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Utility;
using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;

namespace RENSAREN.Client.UserInterface
{
    public class MobileCellDragController : ICellDragController, IDisposable
    {
        private readonly IDragController mDragController;
        private readonly IRuntimeGrid mGrid;
        private readonly ICameraControllerModule mScrollingModule;
        /// <summary>
        /// Starts at zero, so until UpdateCellPosition is called, a drag activates only if it
        /// begins on cell (0,0).
        /// </summary>
        private IntVector2D mLastGridPosition = IntVector2D.Zero;
        private bool mActive;

        private EventHandler<GridCellEventArgs> mOnCellPositionChangedDelegate;
        private EventHandler<GroundPlaneEventArgs> mOnPlanePositionChangedDelegate;
        private EventHandler<EventArgs> mOnDragEndDelegate;

        public event EventHandler<GridCellEventArgs> OnCellPositionChanged
        {
            add
            {
                mOnCellPositionChangedDelegate += value;
            }
            remove
            {
                mOnCellPositionChangedDelegate -= value;
            }
        }

        public event EventHandler<GroundPlaneEventArgs> OnPlanePositionChanged
        {
            add
            {
                mOnPlanePositionChangedDelegate += value;
            }
            remove
            {
                mOnPlanePositionChangedDelegate -= value;
            }
        }

        public event EventHandler<EventArgs> OnDragEnd
        {
            add
            {
                mOnDragEndDelegate += value;
            }
            remove
            {
                mOnDragEndDelegate -= value;
            }
        }

        private bool mEnabled;
        /// <summary>
        /// The getter is private; when false, moves and drag end raise nothing, but drag start
        /// still sets mActive and the camera module.
        /// </summary>
        public bool Enabled { private get => mEnabled; set => mEnabled = value; }

        public MobileCellDragController(
            IDragController dragController,
            IRuntimeGrid runtimeGrid,
            ICameraControllerModule scrollingModule)
        {
            mDragController = dragController;
            mGrid = runtimeGrid;
            mScrollingModule = scrollingModule;
            mDragController.OnDragTo += HandleDragTo;
            mDragController.OnDragStart += HandleDragStart;
            mDragController.OnDragEnd += HandleDragEnd;
        }

        private void HandleDragTo(object sender, EventArgs e)
        {
            IntVector2D gridPos = mGrid.MapToCellCoordinates(mDragController.CurrentGroundPlanePoint);

            // Off-grid moves return before mLastGridPosition is updated, so the next on-grid move
            // is compared with the last on-grid cell.
            if (!mActive || !mGrid.IsPositionOnGrid(gridPos) || !Enabled) return;
            // Example: three moves inside cell (3,4) raise three plane events but only one cell
            // event, on entering (3,4).
            if ((mOnCellPositionChangedDelegate != null) && (gridPos != mLastGridPosition))
                mOnCellPositionChangedDelegate(sender, new GridCellEventArgs(gridPos));
            if (mOnPlanePositionChangedDelegate != null)
                mOnPlanePositionChangedDelegate(sender, new GroundPlaneEventArgs(mDragController.CurrentGroundPlanePoint));

            mLastGridPosition = gridPos;
        }

        private void HandleDragStart(object sender, EventArgs e)
        {
            // A drag that begins on any other cell stays inactive for its whole length, and the
            // camera module is enabled only for active drags.
            mActive = mGrid.MapToCellCoordinates(mDragController.CurrentGroundPlanePoint) == mLastGridPosition;
            mScrollingModule.Enabled = mActive;
        }

        private void HandleDragEnd(object sender, EventArgs e)
        {
            mActive = false;
            mScrollingModule.Enabled = false;
            // Passes this as sender, unlike the move events, which forward the drag controller's
            // sender.
            if ((mOnDragEndDelegate != null) && Enabled) mOnDragEndDelegate(this, new EventArgs());
        }

        /// <summary>
        /// Sets the cell a new drag must start on; HandleDragTo also overwrites it during active
        /// drags.
        /// </summary>
        public void UpdateCellPosition(IntVector2D position)
        {
            mLastGridPosition = position;
        }

        public void Dispose()
        {
            // Without this, the drag controller keeps calling these handlers and holds a reference
            // to this instance.
            mDragController.OnDragTo -= HandleDragTo;
            mDragController.OnDragStart -= HandleDragStart;
            mDragController.OnDragEnd -= HandleDragEnd;
        }
    }
}
