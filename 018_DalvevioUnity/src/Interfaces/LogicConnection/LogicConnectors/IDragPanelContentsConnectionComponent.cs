/*
 * Connector that receives the scroll view whose contents it drags. The property is write-only.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface IDragPanelContentsConnectionComponent : ILogicConnectorComponent
    {
        UIScrollView DraggablePanel { set; }
    }
}
