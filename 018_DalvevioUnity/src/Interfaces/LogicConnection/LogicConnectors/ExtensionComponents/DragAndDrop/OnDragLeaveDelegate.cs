/*
 * Handler signature for the drag-leave event, taking the dragged object's arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragLeaveDelegate(DragObjectArguments args);
}
