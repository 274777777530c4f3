/*
 * Exposes a draggable camera to logic code by forwarding bounds, scrolling and offset calls to its
 * connector component. Commands flow from logic to the connector, while scrollbar state flows the
 * other way: UpdateScrollBar packs it into ScrollEventArgs and raises OnScrollbarMoved for
 * subscribers.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    using System;

    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    using UnityEngine;

    public class LogicDraggableCamera : ALocalizedLogicElement, ILogicDraggableCamera
    {
        public LogicDraggableCamera(ILogicElement parent, string path) : base(parent, path)
        {
        }

        protected override System.Collections.Generic.IEnumerable<Interfaces.LogicConnection.LogicConnectors.ContentComponents.IBaseContentComponent> BaseContentComponents
        {
            // The camera shows no content of its own.
            get { yield break; }
        }

        /// <summary>
        /// Public so that other elements, such as LogicDragCamera, can reach the connector's
        /// UIDraggableCamera; null when the base connector is of another type.
        /// </summary>
        public IDraggableCameraLogicConnectionComponent ConnectorComponent
        {
            get
            {
                return base.ConnectorComponent as IDraggableCameraLogicConnectionComponent;
            }
        }

        /// <summary>
        /// Passes the GameObjects behind the two logic objects to the connector, going through the
        /// base connector reference rather than the narrowed one.
        /// </summary>
        public void SetViewportBounds(ILogicGameObject topLeft, ILogicGameObject bottomRight)
        {
            base.ConnectorComponent.SetViewportBounds(topLeft.ConnectorComponent.GameObject, bottomRight.ConnectorComponent.GameObject);
        }

        /// <summary>
        /// scrollFactor is a relative position; true picks ScrollToRelativePositionSmoothed, false
        /// picks ScrollToRelativePositionInstantly.
        /// </summary>
        public void ScrollTo(Vector2 scrollFactor, bool smoothed)
        {
            if (smoothed)
            {
                this.ConnectorComponent.ScrollToRelativePositionSmoothed(scrollFactor);
            }
            else
            {
                this.ConnectorComponent.ScrollToRelativePositionInstantly(scrollFactor);
            }
        }

        /// <summary>
        /// Does nothing while there are no subscribers; the event arguments take position before
        /// size, the reverse of this method's parameter order.
        /// </summary>
        public void UpdateScrollBar(Vector2 relativeScrollBarSize, Vector2 relativeScrollBarPosition)
        {
            if (this.mOnScrollbarMovedDelegate != null)
            {
                this.mOnScrollbarMovedDelegate(this, new ScrollEventArgs(relativeScrollBarPosition, relativeScrollBarSize));
            }
        }

        public void UpdateBounds()
        {
            this.ConnectorComponent.UpdateBoundsAsync();
        }

        /// <summary>
        /// Backing field for the explicit event accessors; it stays null while no handler is
        /// attached.
        /// </summary>
        private EventHandler<ScrollEventArgs> mOnScrollbarMovedDelegate; 

        public event EventHandler<ScrollEventArgs> OnScrollbarMoved
        {
            add
            {
                this.mOnScrollbarMovedDelegate += value;
            }
            remove
            {
                this.mOnScrollbarMovedDelegate -= value;
            }
        }

        public void CalculateOffset(UIGrid uiGrid)
        {
            this.ConnectorComponent.CalculateOffset(uiGrid);
        }
    }
}
