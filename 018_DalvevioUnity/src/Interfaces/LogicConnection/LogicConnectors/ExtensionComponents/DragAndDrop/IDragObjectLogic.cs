namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop
{
  /// <summary>
  /// The logic object a dragable carries; drop validators decide by it whether it may be dropped.
  /// </summary>
  public interface IDragObjectLogic
  {
  }
}
