/*
 * Turns drag movement over the ground plane into cell and plane position events for subscribers,
 * and switches camera border scrolling with the enabled state and UI focus. The constructor
 * subscribes to the drag controller's drag-to event and the UI root's focus event, and Dispose
 * removes both handlers. Each drag step maps the current ground-plane point to a cell. Events fire
 * only while that cell lies on the grid and the controller is enabled.
 */
namespace RENSAREN.Client.UserInterface {
    using System;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.UnityCommons.Interfaces.Input.Utility;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

    public class DefaultCellDragController : ICellDragController {
        private readonly IDragController mDragController;
        private readonly IRuntimeGrid mGrid;
        private readonly ICameraControllerModule mBorderScrollingModule;
        private readonly ILogicRoot mRootUi;

        /// <summary>
        /// Cell from the last on-grid drag step. It is compared with the next cell so that the cell
        /// event fires only when the drag crosses into a different cell.
        /// </summary>
        IntVector2D mLastGridPosition;

        private EventHandler<GridCellEventArgs> mOnCellPositionChangedDelegate;
        public event EventHandler<GridCellEventArgs> OnCellPositionChanged {
            add {
                mOnCellPositionChangedDelegate += value;
            }

            remove {
                mOnCellPositionChangedDelegate -= value;
            }
        }

        private EventHandler<GroundPlaneEventArgs> mOnPlanePositionChangedDelegate;
        public event EventHandler<GroundPlaneEventArgs> OnPlanePositionChanged {
            add {
                mOnPlanePositionChangedDelegate += value;
            }
            
            remove {
                mOnPlanePositionChangedDelegate -= value;
            }
        }

        private EventHandler<EventArgs> mOnDragEndDelegate;
        public event EventHandler<EventArgs> OnDragEnd {
            add {
                mOnDragEndDelegate += value;
            }
            
            remove {
                mOnDragEndDelegate -= value;
            }
        }

        private bool mEnabled;
        /// <summary>
        /// Write-only. Border scrolling runs only while the controller is enabled and
        /// FocusedElement is false, so enabling while an element has focus keeps scrolling off
        /// until focus is lost.
        /// </summary>
        public bool Enabled {
            set {
                mEnabled = value;
                mBorderScrollingModule.Enabled = mEnabled && !mRootUi.FocusedElement;
            }
        }

        public DefaultCellDragController(
                IDragController dragController,
                IRuntimeGrid runtimeGrid,
                ICameraControllerModule borderScrollingModule,
                ILogicRoot rootUi) {
            this.mDragController = dragController;
            this.mGrid = runtimeGrid;
            this.mBorderScrollingModule = borderScrollingModule;
            this.mRootUi = rootUi;

            mDragController.OnDragTo += this.HandleDragTo;
            mRootUi.OnFocusElement += this.HandleUiFocus;
        }

        void HandleUiFocus (object sender, FocusEventArgs e) {
            // While disabled, focus changes leave border scrolling alone, so they cannot turn
            // scrolling back on after Enabled switched it off. Otherwise scrolling follows focus:
            // on when focus is lost, off when it is gained.
            if (!mEnabled) return;

            mBorderScrollingModule.Enabled = e.LostFocus;
        }

        void HandleDragTo (object sender, EventArgs e) {
            IntVector2D nextCellPos = mGrid.MapToCellCoordinates(mDragController.CurrentGroundPlanePoint);

            if(mGrid.IsPositionOnGrid(nextCellPos)
               && mEnabled) {
                // The null check guards only the nested cell comparison. The plane event below and
                // the stored cell update run on every on-grid step, so dragging within cell (3,4)
                // raises only the plane event.
                if(mOnCellPositionChangedDelegate != null)
                    if(mLastGridPosition != nextCellPos)
                        mOnCellPositionChangedDelegate(this, new GridCellEventArgs(nextCellPos));

                    if(mOnPlanePositionChangedDelegate != null)
                        mOnPlanePositionChangedDelegate(this, new GroundPlaneEventArgs(mDragController.CurrentGroundPlanePoint));

                    mLastGridPosition = nextCellPos;
            }
        }


        public void UpdateCellPosition(IntVector2D position) {
        }

        public void Dispose() {
            mDragController.OnDragTo -= this.HandleDragTo;
            mRootUi.OnFocusElement -= this.HandleUiFocus;
        }
    }
}
