/*
 * Value type pairing the previous and the new owner's arguments, copied on assignment.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public struct SwapArguments
  {
    public DragObjectArguments OldOwner;
    public DragObjectArguments NewOwner;
  }
}
