namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
    /// <summary>
    /// Represents a drag and drop extension component for a element which can be draged by the user.
    /// </summary>
    public interface IDragable : IDragAndDrop
    {
        /// <summary>
        /// Dragged side of drag and drop; Over is the target under the pointer, and Owner is the
        /// target holding it.
        /// </summary>
        IDragableLogic DragAndDropLogic { get; }

        void OnPress(bool pressed);

        void InvokeOnDragStart();

        void InvokeOnDragStop();

        void InvokeOnDragCancel();

        IDropTarget Over { get; set; }

        IDropTarget Owner { get; set; }
    }
}
