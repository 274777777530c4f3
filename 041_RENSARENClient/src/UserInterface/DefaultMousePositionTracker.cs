/*
 * Tracks which grid cell lies under the pointer during cell drags and raises a change event
 * whenever that cell changes. The input mapping's drag start, drag and drag end callbacks update a
 * stored screen position. Each callback then projects that position onto the camera plane, maps it
 * to a cell and stores either that cell or the off-grid sentinel. Handlers are attached in the
 * constructor and detached in Dispose.
 */
namespace RENSAREN.Client.UserInterface {
    using System;
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.UnityCommons.Interfaces.Input;
    using RENSAREN.Core.Compability.Interfaces.Math;
    using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
    using RENSAREN.UnityCommons.Interfaces.Visualization.Camera.Unity;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;

    public class DefaultMousePositionTracker : IMousePositionTracker {
        /// <summary>
        /// Sentinel cell meaning the pointer is off the grid, with both coordinates at
        /// int.MinValue. HoveringOverGrid compares against it.
        /// </summary>
        public static readonly IntVector2D PositionNotOnGrid = new IntVector2D(int.MinValue, int.MinValue);

        private readonly IInputMapping mInputMapping;
        private readonly ICameraPlaneProjection mCameraPlaneProjection;
        private readonly IGridCoordinateMapper mGridCoordinateMapper;

        /// <summary>
        /// Set to the absolute position at drag start and drag end, and moved by deltas in between.
        /// </summary>
        private Vector2D mLastScreenPosition;
        private IntVector2D mGridPosition;

        private EventHandler mOnGridPositionChangedDelegate;

        public DefaultMousePositionTracker(
                IInputMapping inputMapping,
                ICameraPlaneProjection cameraPlaneProjection,
                IGridCoordinateMapper gridCoordinateMapper) {
            this.mInputMapping = inputMapping;
            this.mCameraPlaneProjection = cameraPlaneProjection;
            this.mGridCoordinateMapper = gridCoordinateMapper;

            // Starts off-grid. No handler can be attached yet, so no listener sees this
            // assignment.
            this.GridPosition = PositionNotOnGrid;

            RegisterWithInputMapping(this.mInputMapping);
        }

        private void RegisterWithInputMapping(IInputMapping inputMapping) {
            inputMapping.OnCellDragStart += OnMouseMoveStart;
            inputMapping.OnCellDrag += OnMouseMove;
            inputMapping.OnCellDragEnd += OnMouseMoveEnd;
        }

        public void Dispose() {
            mInputMapping.OnCellDragStart -= OnMouseMoveStart;
            mInputMapping.OnCellDrag -= OnMouseMove;
            mInputMapping.OnCellDragEnd -= OnMouseMoveEnd;
        }

        public IntVector2D GridPosition {
            get {
                return mGridPosition;
            }

            private set {
                // Equal values are ignored, so repeated moves within one cell raise no event.
                if (mGridPosition != value) {
                    mGridPosition = value;
                    InvokeOnGridPositionChanged(EventArgs.Empty);
                }
            }
        }

        public bool HoveringOverGrid {
            get {
                return GridPosition != PositionNotOnGrid;
            }
        }

        private void InvokeOnGridPositionChanged(EventArgs args) {
            if (mOnGridPositionChangedDelegate != null) {
                mOnGridPositionChangedDelegate(this, args);
            }
        }

        public event EventHandler OnGridPositionChanged {
            add {
                mOnGridPositionChangedDelegate += value;
            }

            remove {
                mOnGridPositionChangedDelegate -= value;
            }
        }

        private void OnMouseMoveStart(object sender, MouseActionEventArgs args) {
            this.mLastScreenPosition = args.Position;
            UpdateGridPosition();
        }

        private void OnMouseMove(object sender, DragEventArgs args) {
            // Accumulates deltas instead of reading an absolute position: a start at (100,50)
            // followed by deltas (5,0) and (3,-2) gives (108,48). Drag end then resets it to the
            // reported position.
            this.mLastScreenPosition += args.Delta;
            UpdateGridPosition();
        }

        private void OnMouseMoveEnd(object sender, MouseActionEventArgs args) {
            this.mLastScreenPosition = args.Position;
            UpdateGridPosition();
        }

        private void UpdateGridPosition() {
            Vector2D mousePoint = mCameraPlaneProjection.ProjectToPlane(mLastScreenPosition);
            IntVector2D cellPoint = mGridCoordinateMapper.MapToCellCoordinates(mousePoint);
            // Every cell the mapper reports as off the grid collapses to the single sentinel, so
            // moving between two off-grid cells raises no event.
            if (mGridCoordinateMapper.IsPositionOnGrid(cellPoint)) {
                this.GridPosition = cellPoint;
            } else {
                this.GridPosition = PositionNotOnGrid;
            }
        }
    }
}
