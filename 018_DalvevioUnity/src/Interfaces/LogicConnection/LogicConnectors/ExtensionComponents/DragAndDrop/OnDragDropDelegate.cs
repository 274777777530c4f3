/*
 * Handler signature for a completed drop, taking the drop arguments.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate void OnDragDropDelegate(DropArguments args);
}
