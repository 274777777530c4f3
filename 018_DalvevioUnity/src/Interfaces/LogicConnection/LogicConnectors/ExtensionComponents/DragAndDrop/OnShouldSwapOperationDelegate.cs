/*
 * Predicate signature: given the old and new owners, returns whether to swap.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate bool OnShouldSwapOperationDelegate(SwapArguments args);
}
