/*
 * Connector that is handed a draggable camera. The property is write-only, so the camera is set
 * but never read back here.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IDragCameraLogicConnectionComponent : ILocalizedConnectorComponent
    {
        UIDraggableCamera UIDraggableCamera { set; }
    }
}
