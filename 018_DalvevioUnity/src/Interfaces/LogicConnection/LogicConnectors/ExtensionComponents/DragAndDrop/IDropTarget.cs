namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    /// <summary>
    /// Represents a drag and drop extension component for a element to make it able to contain a draggable element.
    /// </summary>
    public interface IDropTarget : IDragAndDrop
    {
        /// <summary>
        /// Receiving side of drag and drop, which holds at most one contained draggable.
        /// </summary>
        IDropTargetLogic DragAndDropLogic { get; }

        IDragable CurrentContainedDragable { get; set; }

        void InvokeOnDragEnter(DragObjectArguments args);

        void InvokeOnDragLeave(DragObjectArguments args);

        void InvokeOnDragDrop(DropArguments args);
    }
}
