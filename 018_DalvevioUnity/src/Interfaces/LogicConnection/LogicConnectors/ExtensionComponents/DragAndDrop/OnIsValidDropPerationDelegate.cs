/*
 * Predicate signature: given the drop arguments, returns whether the drop is allowed.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  public delegate bool OnIsValidDropOperationDelegate(DropArguments args);
}
