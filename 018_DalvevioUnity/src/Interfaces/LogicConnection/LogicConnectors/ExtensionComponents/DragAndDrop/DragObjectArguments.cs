/*
 * Pairs the dragged element's logic with the drop target logic it concerns.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    public struct DragObjectArguments
    {
        public IDragableLogic Source;
        public IDropTargetLogic Target;
    }
}
