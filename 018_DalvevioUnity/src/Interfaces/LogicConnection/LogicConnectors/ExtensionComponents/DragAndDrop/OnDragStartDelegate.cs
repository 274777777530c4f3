/*
 * Handler signature for the drag-start event, taking the dragged object's arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragStartDelegate(DragObjectArguments args);
}
