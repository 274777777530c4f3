/*
 * Handler signature for the drag-stop event, taking the dragged object's arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragStopDelegate(DragObjectArguments args);
}
