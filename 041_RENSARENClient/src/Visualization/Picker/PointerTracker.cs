/*
 * Turns raw mouse positions into PointerPosition values and publishes them through four observable
 * streams. Update converts the screen position and consults the GUI check for anything not on the
 * world map. It then hands the result to the general stream, whose predicate AnyInformationChanged
 * compares it with the previous position. The cell, entity and graph-node streams are subscribed
 * to that general stream in the constructor, so they are fed from it rather than from Update. Each
 * narrower stream has its own predicate that keeps its own last-seen value.
 */
using System;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.UnityCommons.Input;

namespace RENSAREN.Client.Visualization.Picker
{
    public class PointerTracker : IPointerObserver, IPointerTracker
    {
        private readonly ObservablePointerPosition mCellPositionChanges;
        private readonly ObservablePointerPosition mEntityChanges;
        private readonly ObservablePointerPosition mGraphNodeChanges;

        /// <summary>
        /// Passed unchanged to the converter in Convert, telling it whether the UI blocks the
        /// pointer.
        /// </summary>
        private readonly bool mIsUiBlocking;

        protected readonly IMousePositionConverter mMousePositionConverter;
        protected readonly ObservablePointerPosition mPointerPositionChanges;
        private readonly IOverGuiCheck mOverGuiCheck;

        /// <summary>
        /// Each change predicate overwrites its own last-seen field on every call, so calling one
        /// twice with the same position returns false the second time.
        /// </summary>
        private IntVector2D? mLastCellPosition;
        private IGenericVisualEntity mLastEntity;
        private IGraphNode mLastGraphNodePosition;
        private PointerPosition mPreviousPointerPosition;

        /// <summary>
        /// Kept apart from mLastGraphNodePosition so the graph-node stream and the cell stream
        /// track their last node independently.
        /// </summary>
        private IGraphNode mLastGraphNode;

        public PointerTracker(IMousePositionConverter mousePositionConverter, IOverGuiCheck overGuiCheck, bool isUiBlocking = true)
        {
            mMousePositionConverter = mousePositionConverter;
            mOverGuiCheck = overGuiCheck;
            mIsUiBlocking = isUiBlocking;

            mCellPositionChanges = new ObservablePointerPosition(HasCellPositionChanged);
            mEntityChanges = new ObservablePointerPosition(IsEntityChange);
            mGraphNodeChanges = new ObservablePointerPosition(IsGraphNodeChange);
            mPointerPositionChanges = new ObservablePointerPosition(AnyInformationChanged);

            // The narrower streams receive positions only through these subscriptions to the
            // general stream.
            mPointerPositionChanges.Subscribe(mCellPositionChanges.Update);
            mPointerPositionChanges.Subscribe(mEntityChanges.Update);
            mPointerPositionChanges.Subscribe(mGraphNodeChanges.Update);
        }

        protected PointerPosition Convert(Vector2D currentMousePosition)
        {
            return mMousePositionConverter.Convert(currentMousePosition, mIsUiBlocking);
        }

        public virtual void Update(Vector2D currentMousePosition)
        {
            var position = Convert(currentMousePosition);
            Update(currentMousePosition, position);
        }

        protected void Update(Vector2D currentMousePosition, PointerPosition position)
        {
            // World-map positions skip the GUI check entirely and are published unchanged.
            if (position.IsOnWorldMap)
            {
                mPointerPositionChanges.Update(position);
                return;
            }

            // Over the GUI, the converted position is replaced by an off-grid one carrying the
            // result, which clears cell and entity. OverGuiPreventMouseEvent publishes nothing, so
            // observers keep the previous position.
            OverGuiCheckResult result = mOverGuiCheck.OverGuiCheck();
            switch (result)
            {
                case OverGuiCheckResult.OverGui:
                    mPointerPositionChanges.Update(PointerPosition.IsNotOnGrid(currentMousePosition, result));
                    break;
                case OverGuiCheckResult.NotOverGui:
                    mPointerPositionChanges.Update(position);
                    break;
                case OverGuiCheckResult.OverGuiPreventMouseEvent:
                    break;
            }
        }

        public IObservablePosition<PointerPosition> PointerPositionChanges => mPointerPositionChanges;

        public IObservablePosition<PointerPosition> CellPositionChanges => mCellPositionChanges;

        public IObservablePosition<PointerPosition> EntityChanges => mEntityChanges;

        public IObservablePosition<PointerPosition> GraphNodeChanges => mGraphNodeChanges; 

        private bool AnyInformationChanged(PointerPosition pointerPosition)
        {
            // The first position always counts as a change. After that, only positions that differ
            // by Equals count, and Equals ignores screen position.
            if (mPreviousPointerPosition == null || !(pointerPosition.Equals(mPreviousPointerPosition)))
            {
                mPreviousPointerPosition = pointerPosition;
                return true;
            }

            return false;
        }

        private bool IsEntityChange(PointerPosition position)
        {
            bool isChange = !ReferenceEquals(mLastEntity, position.VisualEntity);
            mLastEntity = position.VisualEntity;
            return isChange;
        }

        private bool IsGraphNodeChange(PointerPosition position)
        {
            bool isChange = !ReferenceEquals(mLastGraphNode, position.GraphNode);
            mLastGraphNode = position.GraphNode;
            return isChange;
        }

        private bool HasCellPositionChanged(PointerPosition position)
        {
            // The nullable last coordinate starts as null, which differs from any coordinate
            // including InvalidVector, so the first call reports a change. A graph-node change
            // also counts, so moves on the world map, where the coordinate stays InvalidVector,
            // still register.
            bool hasChange = mLastCellPosition != position.CellCoordinate || !ReferenceEquals(mLastGraphNodePosition, position.GraphNode);
            mLastCellPosition = position.CellCoordinate;
            mLastGraphNodePosition = position.GraphNode;
            return hasChange;
        }

        public virtual void Dispose()
        {
        }
    }
}
