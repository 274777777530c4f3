/*
 * Handler signature for the drag-enter event, taking the dragged object's arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragEnterDelegate(DragObjectArguments args);
}
