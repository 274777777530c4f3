/*
 * Logic side of a draggable element. It links back to its view connection, raises drag start, stop
 * and cancel as events, and wraps another drag object logic.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    public interface IDragableLogic : IExtensionComponentLogic
    {
        IDragable DragAndDropConnection { get; }

        void InvokeOnDragStop(DragObjectArguments args);

        void InvokeOnDragStart(DragObjectArguments args);

        void InvokeOnDragCancel(DragObjectArguments args);

        event OnDragStopDelegate OnDragStop;

        event OnDragStartDelegate OnDragStart;

        event OnDragCancelDelegate OnDragCancel;

        IDragObjectLogic WrappedClass { get; set; }
    }
}
