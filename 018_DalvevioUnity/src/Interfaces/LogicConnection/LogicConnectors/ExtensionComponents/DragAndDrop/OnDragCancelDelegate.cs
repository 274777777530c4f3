/*
 * Handler signature for a cancelled drag, taking the dragged object's arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragCancelDelegate(DragObjectArguments args);
}
