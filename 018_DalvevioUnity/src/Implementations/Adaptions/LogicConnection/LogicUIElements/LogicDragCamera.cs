/*
 * Connects a drag-camera logic element to its connector component and links it to a draggable
 * camera element. It shows no content of its own; its only job is passing the other camera's UI
 * component across to its own connector.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    using Dalvevio.Unity.Interfaces.LogicConnection;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public class LogicDragCamera : ALocalizedLogicElement, ILogicDragCamera
    {
        public LogicDragCamera(ILogicElement parent, string path) : base(parent, path)
        {
        }

        protected override System.Collections.Generic.IEnumerable<Interfaces.LogicConnection.LogicConnectors.ContentComponents.IBaseContentComponent> BaseContentComponents
        {
            // The camera shows no content of its own.
            get { yield break; }
        }

        /// <summary>
        /// Narrows the base connector with an as-cast; it is null when the connector is of another
        /// type.
        /// </summary>
        private IDragCameraLogicConnectionComponent ConnectorComponent
        {
            get
            {
                return base.ConnectorComponent as IDragCameraLogicConnectionComponent;
            }
        }

        /// <summary>
        /// Write-only: copies the UIDraggableCamera from the given camera's connector onto this
        /// connector, so a null value, or a camera whose connector is not a draggable-camera
        /// connector, throws.
        /// </summary>
        public ILogicDraggableCamera DraggableCamera
        {
            set
            {
                this.ConnectorComponent.UIDraggableCamera = value.ConnectorComponent.UIDraggableCamera;
            }
        }
    }
}
